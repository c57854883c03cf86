/*
 * Event data for a read or write that reports Step out of Maximum. A handler may set
 * CancelOperation, which starts false, and only code in this assembly can create instances.
 */
using System;

namespace RALNORIA.Base.Modbus
{
    public class ProgressEventArgs : EventArgs
    {
        public enum OperationType
        {
            Read,
            Write,
        }

        internal ProgressEventArgs(int maximum, int step, OperationType operation)
        {
            Step = step;
            Maximum = maximum;
            Operation = operation;
            CancelOperation = false;
        }

        public int Step { get; private set; }
        public int Maximum { get; private set; }
        public OperationType Operation { get; private set; }

        public bool CancelOperation { get; set; }
    }
}
