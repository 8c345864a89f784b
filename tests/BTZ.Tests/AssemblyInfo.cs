using Xunit;

// The game keeps its state in statics and runs one window, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
