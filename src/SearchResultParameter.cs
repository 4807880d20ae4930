/*
 * Search result payload. Its two lists and toggle start null, and resultIndex starts at -1 rather
 * than 0.
 */
using System.Collections.Generic;
using static BackendUIModel;
using Sirenix.OdinInspector;
public class SearchResultParameter : AbstractParameter
{
    public List<SearchResultModel> searchResults;
    public List<bool> craneIsSponsored;
    public int resultIndex = -1;
    public string chartsFoundText;
    public bool top25SavedIsVisible;
    public float currentNetLoadWeight;
    public ToggleModel showSearchDetails;
}
