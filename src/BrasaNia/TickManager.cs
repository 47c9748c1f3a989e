/*
 * Declares the tick callback signature, which takes the current time and tick period, and the
 * machine's three statuses.
 */
using UnityEngine;

namespace BrasaNia
{
    public delegate void OnTick ( float currentTime, float tickPeriod );

    public enum StateMachineStatus
    {
        Idle,
        Processing,
        Destroyed,
    }
}
