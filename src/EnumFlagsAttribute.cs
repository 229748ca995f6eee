using System;
using UnityEngine;

//フィールドのヘッダに適用するアトリビュートです。
//フィールドの修飾対象は列挙型でなければなりません。
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
public sealed class EnumFlagsAttribute : PropertyAttribute {
    //コンストラクタは引数なしにします。
    public EnumFlagsAttribute():base() {}
}
