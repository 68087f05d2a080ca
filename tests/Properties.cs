using Xunit;

// The tests share the programs' databases; some jobs act on "the student admitted last".
[assembly: CollectionBehavior(DisableTestParallelization = true)]
