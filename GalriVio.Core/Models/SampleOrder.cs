namespace GalriVio.Core.Models;

/// <summary>
/// An order of the sample data that ISampleDataService supplies.
/// </summary>
public class SampleOrder
{
}
