/*
 * Stand-in for the Windows CE soft keyboard component (Microsoft.WindowsCE.Forms.InputPanel),
 * which exists only on the handheld device. The forms create one and call nothing more on it.
 */
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : System.ComponentModel.Component
	{
		public InputPanel()
		{
		}
	}
}
