// Execute() is called when the script runs.
public void Execute()
{
	int steps = 10;
	ProgressVisible(true);
	SetProgressMessage("Working...");
	for (int i = 1; i <= steps; i++)
	{
		SetProgressSubMessage(String.Format("Step {0} of {1}", i, steps));
		SetProgress(i * 100 / steps);
		Pause(100);
	}
	OutputWriteLine("Done.");
	ProgressVisible(false);
}
