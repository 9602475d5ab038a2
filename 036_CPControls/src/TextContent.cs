/*
 * Holds one text entry for a control report. It bundles the entry's content kind and report type
 * with a prompt text and a flag for whether the prompt is accepted.
 */
namespace CPControls
{
	/// <summary>
	/// Description of TextContent.
	/// </summary>
	public class TextContent
	{
		public string text;
		public ControlReportContent content;
		public ControlReportType type;
		public bool acceptPrompt;
		public string prompt;
		
		public TextContent(ControlReportContent cont, ControlReportType typ, string str, bool accept, string prom)
		{
			content = cont;
			type = typ;
			text = str;
			acceptPrompt = accept;
			prompt = prom;
		}
        /// <summary>
        /// This shorter form sets the content to Undefined, turns prompt acceptance off and uses an
        /// empty prompt.
        /// </summary>
        public TextContent(ControlReportType typ, string str)
        {
            type = typ;
            text = str;
            content = ControlReportContent.Undefined;
            acceptPrompt = false;
            prompt = "";
        }
	}
}
