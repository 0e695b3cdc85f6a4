/*
 * A level task record: its type and an amount.
 */
namespace TimeManagerEngine
{
	public class LDTask
	{
		public TaskType type;
		public int amount;
	}
}
