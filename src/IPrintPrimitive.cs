using System;

namespace ServiceSchedular
{
	/// <summary>
	/// One line of a printed element: text, a rule or a gap.
	/// </summary>
	public interface IPrintPrimitive
	{
		float CalculateHeight(PrintEngine engine, System.Drawing.Graphics graphics);
		void Draw(PrintEngine engine, float yPos, System.Drawing.Graphics graphics, System.Drawing.Rectangle elementBounds);
	}
}
