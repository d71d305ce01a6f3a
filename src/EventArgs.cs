using System;

namespace GallaZa
{
	/// <summary>
	/// Event arguments carrying one value.
	/// </summary>
	public class EventArgs<T> : EventArgs
	{
		public T Data { get; private set; }

		public EventArgs(T data)
		{
			Data = data;
		}
	}
}
