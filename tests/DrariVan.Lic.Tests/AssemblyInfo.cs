using Xunit;

// The tests share the registry and the current directory
[assembly: CollectionBehavior(DisableTestParallelization = true)]
