/*
 * Maps an enum value to display text from its Description attribute, falling back to the member
 * name.
 */
using System.ComponentModel;

namespace ParkingLotControl.Shared.Utils;

public class Enumerations
{
    #region Public methods

    public static string GetEnumDescription(Enum value)
    {
        var enumType = value.GetType();
        // Values with no single named member, such as undefined numbers, find no field, so the
        // name text is returned.
        var field = enumType.GetField(value.ToString());
        var attributes = field?.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
        return attributes is { Length: > 0 } ? attributes.First().Description : value.ToString();
    }

    #endregion
}
