using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class NativeBufferHolder : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        private unsafe void Release()
        {
            Module1.aoh((void*)_ptr);
        }

        private unsafe void ReleaseUnmanaged()
        {
            Module1.aoh((void*)_ptr);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Module1.aoh((void*)_ptr);
            }
            else
            {
                this.ReleaseUnmanaged();
            }
        }

        public void Dispose() 
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
