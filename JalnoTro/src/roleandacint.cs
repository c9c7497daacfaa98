/*
 * Plain pair of an integer acint and a role, with no behaviour.
 */
namespace JalnoTro
{
	public class roleandacint
	{
		public int acint { get; set; }
	
		public role role { get; set; }
	}
}
