/*
 * Declares the Gender and Platform enums, and gives each member an explicit integer value.
 */
using UnityEngine;

public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2
}

public enum Platform
{
    SINA = 0,
    WEIXIN = 1,
    WEIXIN_CIRCLE = 2,
    QQ = 3,
    QZONE = 4
}
