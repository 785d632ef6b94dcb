' Execute() is called when the script runs.
Public Sub Execute()
	OutputWriteLine("Script started.")
End Sub
