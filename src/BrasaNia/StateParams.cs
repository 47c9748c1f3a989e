/*
 * Empty parameter object carried from Push to a state's Awake.
 */
namespace BrasaNia
{
	public class StateParams
	{
		public StateParams() { }
	}
}
