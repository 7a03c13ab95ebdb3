// Stand-in for UniWebView 3.x's UniWebViewMessage (global namespace): a page's "scheme://path?key=value&…" message, parsed.
using System;
using System.Collections.Generic;

public struct UniWebViewMessage
{
    public UniWebViewMessage(string rawMessage)
    {
        RawMessage = rawMessage;
        int schemeEnd = rawMessage.IndexOf("://", StringComparison.Ordinal);
        Scheme = schemeEnd < 0 ? string.Empty : rawMessage.Substring(0, schemeEnd);
        string rest = schemeEnd < 0 ? rawMessage : rawMessage.Substring(schemeEnd + 3);
        int query = rest.IndexOf('?');
        Path = Uri.UnescapeDataString(query < 0 ? rest : rest.Substring(0, query));
        Args = new Dictionary<string, string>();
        if (query < 0)
        {
            return;
        }
        // Lenient like the pages that send "path??key==value&&…": repeated separators are skipped.
        foreach (string pair in rest.Substring(query).TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int equals = pair.IndexOf('=');
            string key = Uri.UnescapeDataString(equals < 0 ? pair : pair.Substring(0, equals));
            Args[key] = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1).TrimStart('='));
        }
    }

    public string RawMessage { get; }

    public string Scheme { get; }

    public string Path { get; }

    public Dictionary<string, string> Args { get; }
}
