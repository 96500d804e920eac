/*
 * Limits how fast messages are sent. Within a window of DataVM.iSendMsgDuration seconds, up to
 * DataVM.iSendMsgCount messages pass; the next one starts a cooldown of DataVM.iSendMsgCooldown
 * seconds and shows a message box. The state is two tick values and a count, all measured against
 * DateTime.Now.Ticks and starting at 0, so the first call opens a window.
 */
using System;
using System.Windows;
using Voco.ViewModel;

namespace Voco.Models
{
    public class SpeakFrequencyChecker
    {
        MainVM mainVM;

        public int iSendMsgCount
        {
            get;
            set;
        }
        public long lLastCountMsgTime //上次计数开始时间
        {
            get;
            set;
        }
        public long lCooldownTime //冷却结束时间
        {
            get;
            set;
        }

        public SpeakFrequencyChecker(MainVM vm)
        {
            try
            {
                mainVM = vm;
            }
            catch { }
        }

        /// <summary>
        /// 检查发言速度
        /// </summary>
        /// <returns>true 成功发言 false 发言过快</returns>
        public bool CheckSpeakFrequncy()
        {
            try
            {
                // While the cooldown lasts, the remaining time is shown as whole seconds. If
                // computing it throws, the text keeps its default wording.
                if (DateTime.Now.Ticks < lCooldownTime)
                {
                    string sSec = "几";
                    try
                    {
                        TimeSpan tsTemp = TimeSpan.FromTicks(lCooldownTime - DateTime.Now.Ticks);
                        double dSec = tsTemp.TotalSeconds;
                        sSec = dSec.ToString("F0");
                    }
                    catch { }
                    mainVM.MessageBox($"发言太快啦，喝口水休息{sSec}秒吧", "休息一下");
                    return false;
                }

                // The window has expired, so this message opens a new one at count 0. With a limit
                // of 3, messages one, two and three pass with counts 0, 1 and 2, and the fourth
                // reaches 3 and is blocked.
                if (DateTime.Now.Ticks - lLastCountMsgTime >= TimeSpan.FromSeconds(mainVM.DataVM.iSendMsgDuration).Ticks)
                {
                    lLastCountMsgTime = DateTime.Now.Ticks;
                    iSendMsgCount = 0;
                    return true;
                }

                iSendMsgCount++;
                if (iSendMsgCount < mainVM.DataVM.iSendMsgCount)
                    return true;

                // The count is not reset here, so a new window opens only once iSendMsgDuration
                // has passed since the current window began.
                lCooldownTime = DateTime.Now.Ticks + TimeSpan.FromSeconds(mainVM.DataVM.iSendMsgCooldown).Ticks;
                mainVM.MessageBox($"发言太快啦，喝口水休息{mainVM.DataVM.iSendMsgCooldown}秒吧", "休息一下");
                return false;
            }
            catch { }
            // Any exception inside lets the message through rather than blocking it.
            return true;
        }
    }
}
