using Xunit;

// One game at a time: the game keeps static state (Locator, UniEvent, the engine stand-in's scene).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
