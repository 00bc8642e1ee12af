/*
 * Contract for asynchronously fetching the sample orders shown in a content grid.
 */
using GalriVio.Core.Models;

namespace GalriVio.Core.Contracts.Services;

public interface ISampleDataService
{
    Task<IEnumerable<SampleOrder>> GetContentGridDataAsync();
}
