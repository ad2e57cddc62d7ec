namespace AI.Languages.Properties
{
    /// <summary>
    /// Labels of the screens (Chinese text, the same as each label's name).
    /// </summary>
    public static class Labels
    {
        public static string 编辑 => "编辑";
        public static string 确定 => "确定";
        public static string 删除 => "删除";
        public static string 说明 => "说明";
        public static string 用户名 => "用户名";
        public static string 密码 => "密码";
        public static string 权限 => "权限";
        public static string 班组 => "班组";
        public static string 开始时间 => "开始时间";
        public static string 排班 => "排班";
    }
}
