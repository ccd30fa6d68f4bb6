/*
 * Holds the text and OK flag returned from a prompt.
 */
namespace CommonAppBaseNetStandard.UI
{
	public class MyPromptResult
	{

		public string Text { get; set; }
		public bool OK { get; set; }
	}
}
