/*
 * Carries a TeldenexState reference to event handlers; the state object is shared, not copied.
 */
namespace FenriRix
{
    using System;

    public class TeldenexChangedEventArgs : EventArgs
    {
        public TeldenexState TeldenexState;

        // Constructor
        public TeldenexChangedEventArgs(TeldenexState state)
        {
            TeldenexState = state;
        }
    }

}
