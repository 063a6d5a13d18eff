using UnityEngine;

public sealed class MyUtils {

    public static Vector3 RandomV(Vector3 min, Vector3 max)
    {
        return new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
    }

    /// <summary>
    /// Compares only the axes where checkDimension is positive; other axes always pass. Equal
    /// values pass.
    /// </summary>
    public static bool IsGreaterOrEqual(Vector3 first, Vector3 second, Vector3 checkDimension)
    {
        if (checkDimension.x > 0 ? first.x >= second.x : true)
            if(checkDimension.y>0? first.y >= second.y : true)
                if(checkDimension.z>0 ? first.z >= second.z : true)
                    return true;

        return false;
    }

    /// <summary>
    /// Turns each positive component into 0 and every other component into 1, e.g. (1,0,0) becomes
    /// (0,1,1).
    /// </summary>
    public static Vector3 Toggle(Vector3 original)
    {
        return new Vector3(original.x > 0 ? 0 : 1, original.y>0 ? 0 : 1, original.z>0 ? 0 : 1);
    }
}
