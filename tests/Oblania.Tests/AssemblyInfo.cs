using Xunit;

// The tests share one profile folder (HOME, which the test project sets), the persistence service's static task
// queue and fixed device ports (UDP 4934), so they run one class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
