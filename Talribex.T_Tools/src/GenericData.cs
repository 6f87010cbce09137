using System;

namespace Talribex.T_Tools
{
    /// <summary>
    /// Event handler carrying one typed value.
    /// </summary>
    public delegate void GenericDataHandler<T>(object sender, GenericDataArgs<T> e);

    /// <summary>
    /// Event arguments holding the value of a GenericDataHandler.
    /// </summary>
    public class GenericDataArgs<T> : EventArgs
    {
        public T Data { get; private set; }

        public GenericDataArgs(T data)
        {
            Data = data;
        }
    }
}
