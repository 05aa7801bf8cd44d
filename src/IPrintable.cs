using System;

namespace ServiceSchedular
{
	/// <summary>
	/// An object that can be printed by the PrintEngine.
	/// </summary>
	public interface IPrintable
	{
		/// <summary>
		/// Add the primitives that print this object to its element.
		/// </summary>
		void Print(PrintElement element);
	}
}
