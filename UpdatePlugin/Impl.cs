/*
 * Serves as the update plugin's entry point: Execute switches logging to the update channel, hands
 * its argument to the shared UpdateVM and starts the update, or finishes with code 0 when
 * initialization is refused.
 */
using ZenterixFX.Log;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Zenterix.UpdatePlugin
{
    public class Impl
    {
        private static Mutex _mutex;

        public Impl()
        {
        }

        private static void _onMainWindowClosed(object sender, EventArgs e)
        {
            ViewModel.UpdateVM.ins.finish(0);
        }
        /// <summary>
        /// 更新插件被调用的对外接口
        /// </summary>
        /// <param name="sInfo">启动更新模块传递的参数</param>
        public static void Execute(object sInfo)
        {
            LogUtils.UsingLog("update");
            // A non-string argument becomes null through the as cast; only a null argument is
            // replaced by an empty string.
            if (!ViewModel.UpdateVM.ins.init(sInfo == null ? "" : sInfo as string))
            {
                LogUtils.LogError("start param is null,or param is invalid", "Update");
                ViewModel.UpdateVM.ins.finish(0);
                return;
            }

            ViewModel.UpdateVM.ins.start();
        }
    }
}
