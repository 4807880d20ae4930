using Xunit;

// The engine stand-in keeps one static scene, as the Unity player does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
