/*
 * Keeps courses keyed by id and seeds four at construction. Alongside the table it keeps an id
 * list in creation order and a NUL-separated id string in reverse order.
 */
using System.Collections;
namespace Server
{
	public class CourseManager
	{
		private Hashtable Courses = new Hashtable();
		private string CourseList = "";
		private ArrayList idList = new ArrayList();
		public CourseManager()
		{
			SetupCourseList();
		}
		private void SetupCourseList(){
			CreateCourse("Software Engineering", "CSC 480.001");
			CreateCourse("Programming 1", "CSC 204.001");
			CreateCourse("Programming 2", "CSC 205.001");
			CreateCourse("Data Struct and Algo", "CSC 245.001");
		}
		public void CreateCourse(string name,string id){
			Course course = new Course(name,id);
			// Hashtable.Add throws on a duplicate id, before CourseList and idList are changed.
			Courses.Add(id, course);
			// Prepends each id, so creating A then B gives "B\0A\0".
			CourseList =	id+'\0'+CourseList;
			idList.Add(id);
		}
		public Course GetCourse(string CourseID){
			// An unknown id yields null, because the Hashtable indexer returns null and the cast
			// passes it through.
			return (Course)Courses[CourseID];
		}
		public ArrayList IDList{
			get{
				return idList;
			}
		}
		public string LectureList{
			get{
				return CourseList;
			}
		}
		public Hashtable courses{
			get{
				return Courses;
			}
		}

	}
}
