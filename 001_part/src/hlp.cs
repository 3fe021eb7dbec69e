using System;

/// <summary>
/// Hlp.
/// </summary>
public class hlp
{
    public static int FixOutOfBounds(int index, int maxIndex)/// <summary>
        /// Fixs the out of bounds index.
        /// </summary>
        /// <returns>the index, or 0 if it is out of bounds</returns>
        /// <param name="index">Index.</param>
        /// <param name="maxIndex">Max index.</param>
        {
        if (index < 0 || maxIndex < index) return 0;
	
        return index;	
    }


    /// <summary>
    /// Determines whether this instance is index out of bounds the specified index maxIndex.
    /// </summary>
    /// <returns>true if out of bounds, else false</returns>
    /// <param name="index">Index.</param>
    /// <param name="maxIndex">Max index.</param>
    public static bool IsIndexOutOfBounds(int index, int maxIndex)
    {

        if (maxIndex < 0 || index < 0 || maxIndex < index) 
            return true;
	
        return false;	
    }
}
