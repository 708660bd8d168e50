/*
 * Event arguments that carry a fixed input of type T1 and a reply of type T2 that a handler can
 * set.
 */
using System;

namespace CommonRegister.Models
{
    internal class VMArg<T1, T2>:EventArgs
    {
        public VMArg(T1 para)
        {
            ParaObj = para;
        }

        public T1 ParaObj { get; }
        public T2 ReturnObj { get; set; }

    }

}
