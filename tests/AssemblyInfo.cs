using Xunit;

// One thread runs every test: a GL context and the forms belong to the thread that made them.
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly, MaxParallelThreads = 1)]
