/*
 * Gives marshal_context a list of cleanup objects. Disposing the context walks that list in
 * insertion order and disposes each entry that implements IDisposable. The node classes carry a
 * static flag that says whether they need a context.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    class context_node_base
    {
        public static bool _Needs_Context = true;
    }
 
    class marshal_context : IDisposable
    {
        /// <summary>
        /// Marshalers added here are released only when the context is disposed, so the pointers
        /// they hand out stay valid until then.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        private void DisposeAll()
        {
            LinkedList<object>.Enumerator enumerator = _clean_up_list.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    (enumerator.Current as IDisposable)?.Dispose();
                }
                while (enumerator.MoveNext());
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeAll();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public class MarshalContextNodeOne
        {
        }

        public class MarshalContextNodeTwo
        {
        }
    }
}
