using Xunit;

// The stand-ins keep process-wide state (heap, window table, store): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
