using System.Windows.Forms;
using System.Drawing;

namespace common
{
	public class DPI
	{
		private static float xResolution = 0.0F;  // x-axis screen resolution
		private static float yResolution = 0.0F; // y-axis screen resolution
		private static double xFactor = 1;       // x-axis DPI factor
		private static double yFactor = 1;       // y-axis DPI factor
	
			
		/// <summary>
		/// The first control's resolution is cached and reused for every later call, whatever
		/// control is passed.
		/// </summary>
		public static double GetDPIFactor(Control ctrl,bool DPIHeight)
		{
			double retVal = 1.0; 
			/*Calculate DPI factor with the Resolution*/ 
			if(xResolution == 0 || yResolution == 0)
			{
				Graphics g = ctrl.CreateGraphics(); 
				xResolution = g.DpiX;
				yResolution = g.DpiY;
				// 96 DPI is the baseline, so 120 DPI gives 1.25.
				xFactor = xResolution/96;
				yFactor = yResolution /96;
				g.Dispose();
			}

			if(DPIHeight)
				retVal = yFactor;
			else
				retVal = xFactor;
				
			return retVal;
		}

		public static int DPISize(Control ctrl,int Size96dpi,bool DPIHeight)
		{
			int DPISize = Size96dpi; 
			/*Calculate DPI factor with the Resolution*/
			double xyFactor = DPI.GetDPIFactor(ctrl,DPIHeight);
			// The cast truncates, so 15 at a factor of 1.25 gives 18.75, then 18.
			DPISize = (int)(Size96dpi*xyFactor);
			return DPISize;
		}

		public static void RelocateDPI(Control ctrl)
		{
			/*To control's new location*/    
			int left = DPI.DPISize(ctrl,ctrl.Location.X,false); 
			int top = DPI.DPISize(ctrl,ctrl.Location.Y,true); 
			ctrl.Location = new Point(left,top);
		}

		/// <summary>
		/// Scales the current values, so a repeated call scales them again.
		/// </summary>
		public static void ResizeDPI(Control ctrl)
		{
			/*To control's new size*/
			ctrl.Width = DPI.DPISize(ctrl,ctrl.Width,false);
			ctrl.Height = DPI.DPISize(ctrl,ctrl.Height,true); 
		}
	}
}
