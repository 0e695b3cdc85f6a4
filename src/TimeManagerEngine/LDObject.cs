/*
 * Level data that ObjectsManager.LoadData turns into one placed map object.
 */
namespace TimeManagerEngine
{
	public class LDObject
	{
		public int id;
		public ObjectType type;
		public int path_point;
		public float x;
		public float y;
		public float z;
		public int additionalInfo_1;
		public int additionalInfo_2;
		public int additionalInfo_3;
	}
}
