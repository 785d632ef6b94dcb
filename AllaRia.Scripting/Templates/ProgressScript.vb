' Execute() is called when the script runs.
Public Sub Execute()
	Dim steps As Integer = 10
	ProgressVisible(True)
	SetProgressMessage("Working...")
	For i As Integer = 1 To steps
		SetProgressSubMessage(String.Format("Step {0} of {1}", i, steps))
		SetProgress(i * 100 \ steps)
		Pause(100)
	Next
	OutputWriteLine("Done.")
	ProgressVisible(False)
End Sub
