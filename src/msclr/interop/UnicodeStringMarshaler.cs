/*
 * Copies a managed string into a null-terminated UTF-16 buffer in unmanaged HGlobal memory,
 * returns its address through the caller's pointer, and frees the buffer on Dispose.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class UnicodeStringMarshaler : context_node_base, IDisposable
    {
        IntPtr _ip;

        public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
        {
            // The pointer written below stays valid only until Dispose frees this buffer.
            _ip = Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (char*)_ip.ToPointer();
        }

        private void Release()
        {
            this.ReleaseUnmanaged();
        }

        private void ReleaseUnmanaged()
        {
            // A zero handle means no buffer is held, so nothing is freed.
            if (_ip != IntPtr.Zero)
                Marshal.FreeHGlobal(_ip);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseUnmanaged();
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
