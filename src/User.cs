/*
 * Holds a read-only name given at construction.
 */
namespace Server
{
	public class User
	{
		private string name;
		public User(string name)
		{
			this.name = name;
		}
		public string Name{
			get{
				return name;
			}
		}
	}
}
