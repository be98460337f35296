using System;
using System.ComponentModel;
using System.Net.NetworkInformation;
using Microsoft.VisualBasic;

namespace ポップアップクライアント
{
    /// <summary>
    /// BackgroundWorker raises RunWorkerCompleted on the creating thread when that thread has a
    /// Windows Forms context, so SEND_RESULT is written from there.
    /// </summary>
    public class clsPing_Async
    {
        private BackgroundWorker bw;                        //非同期通信用BackgroundWorkerクラスのインスタンス

        private string g_IP;                                //pingを実行するホスト名
        private int g_ping_retryCount;                      //ping試行回数
        private int g_ping_timeOut;                         //ping_Timeout(秒)

        /// <summary>
        /// PING_OK and PING_ERROR follow IN_PROCESS, so they take the values 1 and 2.
        /// </summary>
        public enum PING_RESULT
        {
            STANDBY = -1,
            IN_PROCESS = 0,                         //処理中
            PING_OK,                                //pingOK
            PING_ERROR                              //pingNG
        }

        private struct bw_result_def
        {
            public PING_RESULT bw_send_result;
            public DateTime bw_send_date;               //ping_時刻
        }

        private PING_RESULT SEND_RESULT;
        private DateTime SEND_DATE;

        private const int PING_DEBUG_SW = 1;                //1:Pingのデバック要求


        public clsPing_Async()
        {
            bw = new BackgroundWorker();
            SEND_RESULT = PING_RESULT.STANDBY;
            bw.DoWork +=
                new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }

        /// <summary>
        /// ping送信IPadr
        /// </summary>
        public string IpAdr { get { return g_IP; } set { g_IP = value; } }

        /// <summary>
        /// ping送信回数
        /// </summary>
        public int RetryCount { get { return g_ping_retryCount; } set { g_ping_retryCount = value; if (g_ping_retryCount < 1) { g_ping_retryCount = 1; } } }

        /// <summary>
        /// ping 送信Timeout
        /// </summary>
        public int TimeOut { get { return g_ping_timeOut; } set { g_ping_timeOut = value; } }

        /// <summary>
        /// send_result の外部読み出し口
        /// </summary>
        public PING_RESULT ResultGet { get { PING_RESULT ret = SEND_RESULT; if (SEND_RESULT != PING_RESULT.IN_PROCESS) { SEND_RESULT = PING_RESULT.STANDBY; } return ret; } }

        /// <summary>
        /// SEND_RESULT 読み専
        /// </summary>
        public PING_RESULT ResultGetx { get { return SEND_RESULT; } }


        /// <summary>
        /// 結果の送信時刻
        /// </summary>
        public DateTime ResultDate { get { return SEND_DATE; } }



        //========================================== 非同期送信制御
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            bw_result_def @bw = new bw_result_def();
            @bw.bw_send_result = ping_send_sub(ref @bw.bw_send_date);
            e.Result = @bw;
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When DoWork threw (Ping.Send throws for an empty or unresolvable host), reading
            // e.Result would throw too: the ping counts as failed, at the time it ended.
            bw_result_def bw = e.Error == null ? (bw_result_def)e.Result : new bw_result_def { bw_send_result = PING_RESULT.PING_ERROR, bw_send_date = DateTime.Now };
            SEND_RESULT = bw.bw_send_result;                //送信結果の取得
            SEND_DATE = bw.bw_send_date;
            Console.WriteLine("SEND_Complete={0} {1}", g_IP, SEND_RESULT);

        }


        //==========================================　ping送信
        //'関数名  　:　ping_send
        //'機能      :　ping送信開始
        //'返値      :　成功：True 失敗：False
        public bool ping_send()
        {
            bool function_ret = false;

            // A new check starts only from STANDBY; an unread PING_OK or PING_ERROR also blocks
            // it, so callers must read ResultGet before pinging again.
            if (SEND_RESULT == PING_RESULT.STANDBY)                       //出力OKなら
            {
                if (bw.IsBusy == false)                     //処理中でないなら
                {
                    // IN_PROCESS is set before the worker starts so that a poll made right after
                    // this call never sees STANDBY and starts a second check.
                    SEND_RESULT = PING_RESULT.IN_PROCESS;
                    bw.RunWorkerAsync();                    //別スレッドpingスタート
                    function_ret = true;
                }
                else                                        //処理中なら
                {
                    function_ret = false;                   //送信失敗
                }
            }
            else                                            //まだ処理中なら
            {
                function_ret = false;                       //送信失敗
            }
            return function_ret;
        }



        //********************************************
        //               ping実行
        //********************************************
        private PING_RESULT ping_send_sub(ref DateTime pingDate)
        {
            PING_RESULT function_ret = PING_RESULT.PING_OK;
            if (ping_sub(g_IP, g_ping_retryCount, g_ping_timeOut, ref pingDate) == false)
            {
                function_ret = PING_RESULT.PING_ERROR;      //送信失敗
            }

            return function_ret;                            //送信結果を返す
        }

        private bool ping_sub(string wIP, int retryCount, int timeOut, ref DateTime pingDate)         //試行回数付き
        {
            bool function_ret = false;
            Ping Ping = new Ping();

            // RetryCount is at least 1 through its setter, but the field starts at 0, so with the
            // setter never called the loop never runs and the result is PING_ERROR.
            // The Ping is disposed in finally, also when Send throws.
            try
            {
                for (int cnt = 1, loopTo = retryCount; cnt <= loopTo; cnt++)
                {
                    // TimeOut is in seconds and Ping.Send takes milliseconds, so 3 becomes 3000 ms per
                    // try; with RetryCount 3 a host that never answers holds the worker for about 9
                    // seconds.
                    PingReply Reply = Ping.Send(wIP, timeOut * 1000);

                    if (Reply.Status == IPStatus.Success)
                    {
                        if (PING_DEBUG_SW == 1)
                        {
                            Console.WriteLine("Reply from {0} : bytes={1} time={2}ms", Reply.Address, Reply.Buffer.Length, Reply.RoundtripTime);        //応答表示
                        }
                        function_ret = true;
                        break;
                    }
                }
            }
            finally
            {
                Ping.Dispose();
            }



            //ping完了時刻を取得
            pingDate = DateAndTime.Now;
            return function_ret;
        }

    }
}
