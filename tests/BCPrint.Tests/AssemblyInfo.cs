using Xunit;

// The forms share one message loop per thread and the registry settings are global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
