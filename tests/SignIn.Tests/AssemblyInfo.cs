using Xunit;

// The SDK keeps one engine and one session per process (as on the phone), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
