/*
 * Owns a native pointer and frees it with NativeMemory.Free on both branches of Dispose(bool).
 */
using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class NativeBufferHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// Must come from NativeMemory allocation, because every release path passes it to
        /// NativeMemory.Free.
        /// </summary>
        private unsafe sbyte* _ptr;

        private unsafe void Release()
        {
            NativeMemory.Free(_ptr);
        }

        private unsafe void ReleaseUnmanaged()
        {
            NativeMemory.Free(_ptr);
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                NativeMemory.Free(_ptr);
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
