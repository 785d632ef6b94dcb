// Execute() is called when the script runs.
public void Execute()
{
	AllaRia.Core.Viewers.External.ITextContainer doc = CreateTextDocument("output.txt");
	if (doc == null)
		return;
	doc.Text = "Created by a script on " + DateTime.Now.ToString() + Environment.NewLine;
}
