using SqlSugar;
using System;

namespace DevExpressEx.Grids
{
    /// <summary>
    /// 如果你要使用GridEx控件，请让你的数据类继承于此类
    /// </summary>
    [Serializable]
    public class GridExData
    {
        /// <summary>
        /// 本数据是否被选中
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public bool Checked { get; set; } = false;
    }
}
