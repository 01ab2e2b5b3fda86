using System;

namespace Spark
{
	/// <summary>
	/// Something given up once: Dispose runs OnDispose the first time only.
	/// </summary>
	public class Disposable : IDisposable
	{
		bool disposed;

		public void Dispose()
		{
			if (disposed)
				return;
			disposed = true;
			OnDispose();
		}

		protected virtual void OnDispose()
		{
		}
	}
}
