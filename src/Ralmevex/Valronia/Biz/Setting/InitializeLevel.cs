namespace Ralmevex.Valronia.Biz.Setting
{
    /// <summary>
    /// 設定コンポーネントの初期化段階（既定値はUninitialized）
    /// </summary>
    public enum InitializeLevel { Uninitialized = 0, FirstStart, SecondStart, FirstEnd, SecondEnd }
}
