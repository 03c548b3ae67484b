// Mono's JIT can crash when the engine's generic types are first loaded on several test threads at once: the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
