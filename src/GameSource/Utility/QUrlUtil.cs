/*
 * Reads query parameters from Application.srcValue and converts between query strings and string
 * dictionaries, using WWW URL escaping both ways. It also derives the page's file name and its
 * scheme plus host. GetQueryParams cuts off everything up to the first '?' and passes the rest to
 * ParseQueryString, while QueryString joins a dictionary back into "k=v&k=v" form.
 */
using UnityEngine;
using System.Collections.Generic;

public class QUrlUtil
{
    public QUrlUtil() { }

    public static Dictionary<string, string> GetQueryParams() {
        string url = Application.srcValue;

        // There is specifically no ArgumentException check here; not finding any query params is a totally valid case
        if( url == string.Empty || url == null || url.IndexOf("?") == -1 || url.IndexOf("?") == url.Length-1 ) {
            return new Dictionary<string, string>();
        }

        url = url.Substring( url.IndexOf( "?" ) + 1 );
        return ParseQueryString( url );
    }

    public static Dictionary<string, string> ParseQueryString( string query ) {
        Dictionary<string, string> urlParams = new Dictionary<string, string>();
        foreach( string param in query.Split( '&' ) ) {
            // Only the piece after the first '=' is kept, so "a=b=c" maps a to "b". A repeated key
            // makes Add throw ArgumentException.
            string[] keyVal = param.Split( '=' );
            string key = WWW.UnEscapeURL( keyVal[0] );
            string val = keyVal.Length > 1 ? WWW.UnEscapeURL( keyVal[1] ) : string.Empty;
            urlParams.Add( key, val );
        }
        return urlParams;
    }

    public static string QueryString( Dictionary<string, string> urlParams ) {
        string params_2 = string.Empty;

        bool first = true;
        foreach( KeyValuePair<string,string> kvp in urlParams ) {
            params_2 += (first ? string.Empty : "&") + WWW.EscapeURL( kvp.Key ) + "=" + WWW.EscapeURL( kvp.Value );
            first = false;
        }
        return params_2;
    }

    public static string GetFilename() {
        string url = Application.srcValue;
        // With no '?' the whole URL is returned.
        if( url.IndexOf( "?" ) >= 0 ) {
            return url.Substring( 0, url.IndexOf( "?" ) );
        } else {
            return url;
        }
    }

    public static string GetDomain() {
        if( Application.isEditor ) {
            return "http://localhost:8080";
        }

        string myDomain = Application.absoluteURL;
        string protocol = myDomain.Substring( 0, myDomain.IndexOf( "://" ) + 3 );
        myDomain = myDomain.Substring( myDomain.IndexOf( "://" ) + 3 );
        string rawDomain = myDomain.Substring( 0, myDomain.IndexOf( "/" ) );
        string formattedDomain = protocol + rawDomain;

        return formattedDomain;
    }
}
