using Xunit;

// The program keeps its settings in static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
