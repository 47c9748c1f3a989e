/*
 * Declares callback signatures for invite outcomes, a string handler, load completion, and
 * periodic ticks that carry the current time and the tick period.
 */
using System.Collections.Generic;

namespace SelriRo.Game {
	public delegate void InviteOperationCallback(InviteOperationStatus operationStatus, IEnumerable<string> newInvites, IEnumerable<string> oldInvites);

	public delegate void MyDelegate(string input);
}

namespace SelriRo.Tools {
	public delegate void OnLoadCallback();

	public delegate void OnTick(float currentTime, float tickPeriod);
}
