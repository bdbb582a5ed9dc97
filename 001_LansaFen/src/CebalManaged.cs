using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

#pragma warning disable 436

namespace LansaFen
{
	/// <summary>
	/// Public entry point. It owns the internal interface, and disposing this object disposes the
	/// interface too.
	/// </summary>
	public class CebalManaged : IDisposable
	{
		private readonly CebalInterface m_cebalInterface;

		private unsafe void Cleanup()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally block makes the interface get disposed even if Cleanup throws.
				try
				{
					Cleanup();
				}
				finally
				{
					((IDisposable)m_cebalInterface).Dispose();
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
