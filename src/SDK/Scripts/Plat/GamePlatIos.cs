/*
 * Inherits BaseGamePlat unchanged: login and pay do nothing, and actions return empty.
 */
using SDK.Scripts.Utils;
using UnityEngine;

namespace SDK.Scripts.Plat
{
    public class GamePlatIos : BaseGamePlat
    {
    }
}
