/*
 * Wraps one disposable object so that disposing the wrapper disposes it too; get and
 * op_MemberSelection both return the wrapped object, and a null object is held and skipped on
 * disposal.
 */
using System;

namespace msclr
{
	/// <summary>
	/// Owns a disposable object and disposes it when disposed itself.
	/// </summary>
	internal class scoped_ptr<T> : IDisposable where T : class, IDisposable
	{
		public scoped_ptr(T p)
		{
			this.m_ptr = p;
		}

		public T get()
		{
			return this.m_ptr;
		}

		public T op_MemberSelection()
		{
			return this.m_ptr;
		}

		private bool valid()
		{
			return this.m_ptr != null;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.m_ptr != null)
				{
					this.m_ptr.Dispose();
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private T m_ptr;
	}
}
