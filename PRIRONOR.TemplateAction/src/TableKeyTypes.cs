using System.Collections.Generic;

internal class TableKeyTypes
{
    internal static Dictionary<string, int> KeyTypes;
}
