/*
 * Owns one sniffer object and one flash object, created together in the constructor and exposed as
 * read-only fields. Disposing it disposes the flash object and then the sniffer.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

#pragma warning disable 436

namespace LansaFen
{
	internal class CebalInterface : CebalCommon, IDisposable
	{
		private static string m_moduleName = "CebalInterface";

		public readonly CebalSniffer m_cebalSniffer;

		public readonly CebalFlash m_cebalFlash;

		public CebalInterface()
		{
			m_cebalSniffer = new CebalSniffer();
			m_cebalFlash = new CebalFlash();
		}

		private unsafe void Cleanup()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					Cleanup();
				}
				finally
				{
					// The nested finally blocks mean the sniffer is still disposed when Cleanup or
					// the flash Dispose throws.
					try
					{
						m_cebalFlash.Dispose();
					}
					finally
					{
						m_cebalSniffer.Dispose();
					}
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
