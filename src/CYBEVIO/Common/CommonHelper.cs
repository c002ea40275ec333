/*
 * Turns comma-separated config strings into Unity vectors and rotations, and adds extension
 * methods that convert any object to a string, int or bool without throwing on null. GetVector and
 * GetQuaternion return Vector3.zero or Quaternion.identity when the string is null, empty or has
 * fewer than three parts. ToSafeInt and ToSafeBool both go through ToSafeString, so a null object
 * becomes an empty string before any parsing.
 */
using System;

namespace CYBEVIO.Common
{    
    public static class CommonHelper
    {
        /// <summary>
        /// 根据 配置表的字符串构建Vector3
        /// </summary>
        /// <param name="strPosition"></param>
        /// <returns></returns>
        public static UnityEngine.Vector3 GetVector(string strPosition)
        {
            if (!string.IsNullOrEmpty(strPosition))
            {
                string[] strArray = strPosition.Split(',');
                // Parts after the third are ignored, so "1,2,3,4" gives (1,2,3), while "1,2" falls
                // through to zero; a part that is not a number makes float.Parse throw.
                if (strArray.Length >= 3)
                {
                    UnityEngine.Vector3 vPosoition = new UnityEngine.Vector3
                    {
                        x = float.Parse(strArray[0]),

                        y = float.Parse(strArray[1]),

                        z = float.Parse(strArray[2]),
                    };

                    return vPosoition;
                }
            }
            return UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// 封装欧拉转Quaternion
        /// </summary>
        /// <param name="strEuler"></param>
        /// <returns></returns>
		public static UnityEngine.Quaternion GetQuaternion(string strEuler)
        {
            if (!string.IsNullOrEmpty(strEuler))
            {
                string[] strArray = strEuler.Split(',');
                if (strArray.Length >= 3)
                {
                    UnityEngine.Vector3 vEuler = new UnityEngine.Vector3
                    {
                        x = float.Parse(strArray[0]),

                        y = float.Parse(strArray[1]),

                        z = float.Parse(strArray[2]),
                    };

                    // Assigning eulerAngles on a fresh Quaternion builds the rotation from angles
                    // in degrees, so "0,90,0" is a quarter turn about the y axis.
                    UnityEngine.Quaternion qEuler = new UnityEngine.Quaternion
                    {
                        eulerAngles = vEuler
                    };

                    return qEuler;
                }
            }
            return UnityEngine.Quaternion.identity;
        }

        /// <summary>
        /// 代码中需要用到的string转int lua不支持 nil就返回0
        /// </summary>
        /// <returns></returns>
        public static int ToSafeInt(this object obj)
        {
            string str = obj.ToSafeString();
            int ret = 0;
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }
            // A string that is not a whole number or is out of int range, such as "12a" or
            // "3000000000", is swallowed and leaves ret at 0.
            try
            {
                ret = int.Parse(str);
            }
            catch (Exception)
            {

            }
            return ret;
        }

        public static string ToSafeString(this object obj)
        {
            // Null turns into an empty string; any other object gives its own ToString result.
            return (obj ?? string.Empty).ToString();
        }

        public static bool ToSafeBool(this object obj)
        {
            string b = obj.ToSafeString();
            if (string.IsNullOrEmpty(b))
            {
                return false;
            }
            // Only "true" or "false" in any letter case parse; "1", "yes" or " true" all give
            // false.
            if (b.ToLower() == "true" || b.ToLower() == "false")
            {
                return bool.Parse(obj.ToSafeString());
            }
            return false;
        }
    }
}
