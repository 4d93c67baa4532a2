using Xunit;

// The launcher runs and the network device stand-ins share this machine's ports and environment: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
