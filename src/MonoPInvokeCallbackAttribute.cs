/*
 * Attribute that takes a Type argument and stores nothing; it only marks what it is applied to.
 */
using System;

/// <summary>
/// 对应Android平台Native代码回调Unity托管代码函数
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}
