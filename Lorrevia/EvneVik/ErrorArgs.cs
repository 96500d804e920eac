/*
 * Empty EventArgs subclass that carries no data for error events.
 */
using System;


namespace EvneVik
{
    public class ErrorArgs : EventArgs
    {
        #region Constructors

        public ErrorArgs()
        {
        }
        #endregion
    }

}
