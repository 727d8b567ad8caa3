using System;
using SEParser;

// Usage: Example <search engine URL holding "keyword"> <domain> <keyword>
// 5 results a page, 1 second between requests, at most 3 pages.
int rank = new Parser<GoogleParser>(args[0], 5, 1, 3).GetRank(args[1], args[2]);
Console.WriteLine(rank > 0
    ? args[1] + " ranks " + rank + " for \"" + args[2] + "\""
    : args[1] + " was not found for \"" + args[2] + "\" within 3 pages of 5 results");
