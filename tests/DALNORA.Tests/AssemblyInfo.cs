using Xunit;

// The tests swap process-wide services (message box provider, DES seed) and build WinForms controls: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
