using System;
using System.Collections;

namespace ServiceSchedular
{
	/// <summary>
	/// The primitives that print one object, kept together on one page.
	/// </summary>
	public class PrintElement
	{
		private ArrayList _printPrimitives = new ArrayList();

		public void AddHeader(string buf)
		{
			_printPrimitives.Add(new PrintPrimitiveText(buf));
		}

		public void AddData(string dataName, string dataValue)
		{
			_printPrimitives.Add(new PrintPrimitiveText(dataName + " " + dataValue));
		}

		public void AddHorizontalRule()
		{
			_printPrimitives.Add(new PrintPrimitiveRule());
		}

		public void AddBlankLine()
		{
			_printPrimitives.Add(new PrintPrimitiveText(""));
		}

		/// <summary>
		/// How many vertical points all the primitives take.
		/// </summary>
		public float CalculateHeight(PrintEngine engine, System.Drawing.Graphics graphics)
		{
			float height = 0;
			foreach (IPrintPrimitive primitive in _printPrimitives)
			{
				height += primitive.CalculateHeight(engine, graphics);
			}
			return height;
		}

		/// <summary>
		/// Draw the primitives one under another, from yPos down.
		/// </summary>
		public void Draw(PrintEngine engine, float yPos, System.Drawing.Graphics graphics, System.Drawing.Rectangle elementBounds)
		{
			foreach (IPrintPrimitive primitive in _printPrimitives)
			{
				primitive.Draw(engine, yPos, graphics, elementBounds);
				yPos += primitive.CalculateHeight(engine, graphics);
			}
		}
	}
}
