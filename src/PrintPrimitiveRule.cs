using System;

namespace ServiceSchedular
{
	/// <summary>
	/// A horizontal line across the element.
	/// </summary>
	public class PrintPrimitiveRule: IPrintPrimitive
	{
		public float CalculateHeight(PrintEngine engine, System.Drawing.Graphics graphics)
		{
			// This reserves 5 units. The line sits 2 down, inside that band.
			return 5;
		}

		public void Draw(PrintEngine engine, float yPos, System.Drawing.Graphics graphics, System.Drawing.Rectangle elementBounds)
		{
			// The pen takes the engine's brush and is disposed right after the one line is drawn.
			System.Drawing.Pen pen = new System.Drawing.Pen(engine.PrintBrush, 1);
			graphics.DrawLine(pen, elementBounds.Left, yPos + 2, elementBounds.Right, yPos + 2);
			pen.Dispose();
		}
	}
}
