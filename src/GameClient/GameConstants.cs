/*
 * Shared string constants: config keys and the loading-screen texts that the startup states pick
 * by index.
 */
namespace GameClient
{
    public static class GameConstants
    {
        public static readonly string GameModeKey = "GameMode";
        public static readonly string GameModeDev = "dev";
        /// <summary>
        /// Config key under which GetServerInfoState stores the SDK channel id and from which it
        /// reads it back.
        /// </summary>
        public static readonly string DitchIDKey = "DitchID";

        /// <summary>
        /// 加载文本
        /// </summary>
        public static readonly string[] LoadingWords =
        {
            "正在加载资源"//0
            ,"正在获取服务器信息"//1
            ,"提 示"//2
            ,"连接服务器失败，请检查网络后重试。"//3
            ,"正在获取最新资源版本"//4
            ,"正在获取最新资源列表"//5
            ,"正在更新资源 {0:N2}M/{1:N2}M"//6
            ,"首次进入游戏，正在初始化资源，请耐心等候..."//7
            ,"正在对比资源"//8
            ,"游戏需要下载{0:N2}M资源，检测到当前不在wifi环境，是否继续下载更新资源?"//9
            ,"正在进入游戏，请耐心等候..."
            ,"请稍后..."
        };
    }
}
