/*
 * Carries only a search status value of type SearchStatus.
 */
using static BackendUIModel;
using Sirenix.OdinInspector;
public class SearchResultsProgressParameter : AbstractParameter
{
    public SearchStatus status;
}
