using Xunit;

// The tests share one display, one library folder and one database: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
