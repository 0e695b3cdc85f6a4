/*
 * A kind of unit that adds nothing to Unit.
 */
namespace TimeManagerEngine
{
	public class Humorist : Unit
	{
	}
}
