// Execute() is called when the script runs.
public void Execute()
{
	OutputWriteLine("Script started.");
}
