/*
 * Checks WHERE_QUERY with no year, with each end alone and with both ends: an unset search gives
 * an empty string, and two ends are joined with AND inside one pair of parentheses.
 */
using DataBaseManager;
using Xunit;

public class SearchSetTests
{
    [Fact]
    public void WhereQueryCoversTheYearsThatAreSet()
    {
        Assert.Equal("", new SearchSet().WHERE_QUERY());
        Assert.Equal(" WHERE (Year([PublicationDate]) >= 2001) ", new SearchSet { FromYear = 2001 }.WHERE_QUERY());
        Assert.Equal(" WHERE (Year([PublicationDate]) <= 2005) ", new SearchSet { ToYear = 2005 }.WHERE_QUERY());
        Assert.Equal(" WHERE (Year([PublicationDate]) >= 2001 AND Year([PublicationDate]) <= 2005) ",
            new SearchSet { FromYear = 2001, ToYear = 2005 }.WHERE_QUERY());
    }
}
