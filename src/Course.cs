/*
 * Holds a course's name, id and administrator, and fills its student list with four generated
 * names when constructed; ToString yields the id.
 */
using System.Collections;
namespace Server
{
	public class Course
	{
		private string name;
		private string id;
		private User administrator;
		private ArrayList Students = new ArrayList();
		public Course(string name, string id)
		{
			this.name = name;
			this.id = id;
			SetupStudentList();
		}
		public Course(string name, string id, string admin){
			this.name=name;
			this.id=id;
			SetupStudentList();
			// SetupStudentList has already set a generated administrator, and this line replaces
			// it with one named by admin.
			administrator = new User(admin);
		}

		private void SetupStudentList(){
			// Names come from the course name, so "Programming 1" gives "AD-Programming 1" and
			// students "S1-Programming 1" through "S4-Programming 1".
			administrator = new User("AD-"+name);
			Students.Add("S1-"+name);
			Students.Add("S2-"+name);
			Students.Add("S3-"+name);
			Students.Add("S4-"+name);
		}
		public ArrayList StudentsEnrolled{
			get{
				return Students;
			}
		}
		public string Name{
			get{
				return name;
			}
		}
		public string ID{
			get{
				return id;
			}
		}
		public string AdminName{
			get{
				return administrator.Name;
			}
		}
        public override string ToString()
        {
            return id;
        }
	}
}
