// Mono can crash when the designer's types are first loaded on several test threads at once: the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
