/// <summary>
///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
/// </summary>
// このクラスは StronglyTypedResourceBuilder クラスが ResGen
// または Visual Studio のようなツールを使用して自動生成されました。
// メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
// ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal sealed class ImageResources {
    private static global::System.Resources.ResourceManager ads;

    private static global::System.Globalization.CultureInfo adt;

    internal static global::System.Resources.ResourceManager ResourceManager() {
        if (object.ReferenceEquals(ads, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuickJump.Strings", typeof(ImageResources).Assembly);
            ads = temp;
        }
        return ads;
    }
    
    /// <summary>
    ///   ローカルの現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
    ///   この厳密に型指定されたリソース クラスを使用して、すべての
    ///   リソース参照の検索に設定されます。
    /// </summary>
    internal static global::System.Globalization.CultureInfo Culture() {
        return adt;
    }
    internal static void SetCulture(global::System.Globalization.CultureInfo value) {
        adt = value;
    }

    internal static global::System.Drawing.Bitmap LoadBitmap01() {
        object obj = ResourceManager().GetObject("_10AB52", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap02() {
        object obj = ResourceManager().GetObject("_9E269", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap03() {
        object obj = ResourceManager().GetObject("_9E269_128", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap04() {
        object obj = ResourceManager().GetObject("_9E269_16", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap05() {
        object obj = ResourceManager().GetObject("button_primary_disabled_down", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap06() {
        object obj = ResourceManager().GetObject("button_primary_disabled_normal", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap07() {
        object obj = ResourceManager().GetObject("button_primary_down", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap08() {
        object obj = ResourceManager().GetObject("button_primary_normal", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap09() {
        object obj = ResourceManager().GetObject("button_secondary_disabled_down", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap10() {
        object obj = ResourceManager().GetObject("button_secondary_disabled_normal", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap11() {
        object obj = ResourceManager().GetObject("button_secondary_down", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap12() {
        object obj = ResourceManager().GetObject("button_secondary_normal", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap13() {
        object obj = ResourceManager().GetObject("qj2_arrow", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap LoadBitmap14() {
        object obj = ResourceManager().GetObject("qj2_bg", adt);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Icon LoadIcon() {
        object obj = ResourceManager().GetObject("qj", adt);
        return ((global::System.Drawing.Icon)(obj));
    }
}
