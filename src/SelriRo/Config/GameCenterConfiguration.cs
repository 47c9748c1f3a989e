/*
 * Holds two fixed label strings used for game-center setup.
 */
namespace SelriRo.Config
{
	public class GameCenterConfiguration
	{
		public readonly string LoadLabel = "LoadLabel"; 
		public readonly string OverwriteLabel = "OverwriteLabel";
		
		public GameCenterConfiguration()
		{
		}
	}
}
