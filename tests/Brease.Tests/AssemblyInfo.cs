// The program's forms share static state (FormGeneral.BreaseFile) and Mono's drawing library is not
// safe across threads, so test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
