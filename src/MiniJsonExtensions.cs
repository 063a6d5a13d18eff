/*
 * Exposes MiniJSON as extension methods: toJson encodes dictionaries and lists to a JSON string,
 * and the FromJson methods decode a string and cast the result.
 */
using System.Collections.Generic;

/// <summary>
/// 	(From docs) String parsing and serialization utilities specific to Unity.
/// </summary>

public static class MiniJsonExtensions
{
    public static string toJson( this Dictionary<string,object> obj )
    {
        return MiniJSON.jsonEncode( obj );
    }


    public static string toJson( this Dictionary<string,string> obj )
    {
        return MiniJSON.jsonEncode( obj );
    }


    public static string toJson( this System.Collections.Generic.List<string> obj )
    {
        return MiniJSON.jsonEncode( obj );
    }


    public static string toJson( this System.Collections.Generic.List<object> obj )
    {
        return MiniJSON.jsonEncode( obj );
    }


    /// <summary>
    /// The cast uses as, so any decoded value that is not a List&lt;object&gt;, such as a JSON
    /// object, gives null instead of throwing.
    /// </summary>
    public static System.Collections.Generic.List<object> arrayListFromJson( this string json )
    {
        return MiniJSON.jsonDecode( json ) as System.Collections.Generic.List<object>;
    }


    /// <summary>
    /// Only a top-level JSON object gives a dictionary; anything else returns null.
    /// </summary>
    public static Dictionary<string,object> DictionaryFromJson( this string json )
    {
        return MiniJSON.jsonDecode( json ) as Dictionary<string,object>;
    }

}
