using Xunit;

// Mono's runtime is not reliable with test classes running in parallel (EF metadata, WCF hosts).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
