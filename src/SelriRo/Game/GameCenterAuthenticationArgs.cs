/*
 * Event data for a game-center authentication attempt: whether it succeeded, plus previous and
 * current player IDs.
 */
using System;

namespace SelriRo.Game
{
	public class GameCenterAuthenticationArgs : EventArgs
	{
		public bool Result
		{
			get;
			set;
		}

		public string PreviousID
		{
			get;
			set;
		}

		public string CurrentID
		{
			get;
			set;
		}

		public GameCenterAuthenticationArgs() : base()
		{		
		}
	}
}
