using System;

namespace ServiceSchedular	
{
	public class PrintPrimitiveText: IPrintPrimitive
		{
			/// <summary>
			/// The string to print.
			/// </summary>
			public string Text; 

			/// <summary>
			/// Initialize a new text to be printed.
			/// </summary>
			/// <param name="buf">The string to print.</param>
			public PrintPrimitiveText(string buf) 
			{
				Text = buf;
			}

			/// <summary>
			/// Determine the height of the text to print.
			/// </summary>
			/// <param name="engine">The print engine being used.</param>
			/// <param name="graphics">The graphics context for the document being printed on.</param>
			/// <returns>How many vertical points the text requires.</returns>
			public float CalculateHeight(PrintEngine engine, System.Drawing.Graphics graphics) 
			{
				// The height is easy to calculate—ask the print font.
				return engine.PrintFont.GetHeight(graphics);
			}

			/// <summary>
			/// Draw this text to a print document.
			/// </summary>
			/// <param name="engine">The print engine being used.</param>
			/// <param name="yPos">The vertical position of the text when it is printed.</param>
			/// <param name="graphics">The graphics context being printed on.</param>
			/// <param name="elementBounds">What area of the page the graphic element is in.</param>
			public void Draw(PrintEngine engine, float yPos, System.Drawing.Graphics graphics, System.Drawing.Rectangle elementBounds) 
			{
				// Tokens in Text are replaced only at draw time, so the stored string keeps them.
				// Drawing from a point means the line is not wrapped to elementBounds.
				using (System.Drawing.StringFormat format = new System.Drawing.StringFormat())
				{
					graphics.DrawString(engine.ReplaceTokens(Text), engine.PrintFont, engine.PrintBrush, elementBounds.Left, yPos, format);
				}
			}


		}



	/// <summary>
	/// Lets a schedule file bring back its count and schedules alone: any other type in it is refused.
	/// </summary>
	public class ScheduleBinder: System.Runtime.Serialization.SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(int).FullName)
			{
				return typeof(int);
			}
			if (typeName != typeof(Schedule).FullName)
			{
				throw new System.Runtime.Serialization.SerializationException("Not a schedule: " + typeName);
			}
			return typeof(Schedule);
		}
	}

	[Serializable()]
	public class Schedule: IPrintable
    {
		public string Heading;
		public string Activity;
		public string CDVD;
		public string TrackIntro;
		public string TrackExit;
		public string count; 
        public Schedule()
        {

        }

		public void Print(PrintElement element) 
		{
			// The call order sets the layout: heading, activity number, rule and gap, then the
			// details and a closing gap.
			element.AddHeader(Heading);
			element.AddData("Activity #:", count);
			element.AddHorizontalRule();
			element.AddBlankLine();

			// Null fields print as empty text, since string concatenation treats null as empty.
			// Tabs and spaces keep all four details on one data line.
			element.AddData("Activity: ", Activity+"\t      CD/DVD: "+CDVD+"\t      Intro Track: " + TrackIntro + "\t     Exit Track: "+TrackExit);
            element.AddBlankLine();

		}

		


    }
}
