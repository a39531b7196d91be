/*
 * Reads text from a serial port on a background thread and raises dataReceived with each chunk; in
 * demo mode it never opens the port and instead builds a GPRMC-style sentence once a second. The
 * port, thread, run flag, last text and demo flag are static, so all instances share one reader
 * while each has its own event, and the port name is the one from the most recent constructor.
 * start must come before stop; stop clears the flag and waits before closing the port and aborting
 * the thread.
 */
using System;
using System.Threading;
using System.Text;
using System.IO.Ports;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.util
{
    class GPSReader
    {
        private static SerialPort m_serialPort1;
        private static Thread m_th = null;
        private static bool m_run = false;
        private static string m_port;
        public static string m_readed = "";
        private static bool m_demo;

        public delegate void DataReceivedEventHandler(string data);
        public event DataReceivedEventHandler dataReceived;

        public GPSReader(string port)
        {
            m_port = port;
        }
        
        public void start(bool demo)
        {
            m_demo = demo;
            if (m_th == null)
            {
                if (!demo && m_serialPort1 == null) {
                    // Built once, at 4800 baud, no parity, 8 data bits, one stop bit, then reused
                    // by later starts.
                    m_serialPort1 = new SerialPort(m_port, 4800, Parity.None, 8, StopBits.One);
                }
                
                m_th = new Thread(new ThreadStart(methodTh));
            }
            m_run = true;
            m_th.Start();

        }

        public void stop(){
            m_run = false;
            Thread.Sleep(500);
            if (!m_demo)
            {
                m_serialPort1.Close();
            }
            if (m_th != null)
            {
                m_th.Abort();
                // Clearing m_th lets the next start create a fresh thread, since an aborted thread
                // cannot be started again.
                m_th = null;                
            }
        }

        private void methodTh()
        {
            byte[] b = new byte[256];
            try
            {
                if (!m_demo)
                {
                    m_serialPort1.Open();
                }            
                // Any exception, from Open or Read included, ends the loop and is only written to
                // the console.
                while (m_run)
                {
                    if (m_demo)
                    {
                        m_readed = randomString();
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        // Read returns whatever bytes are available, up to 256, so a chunk may
                        // hold part of a sentence or several.
                        int lidos = m_serialPort1.Read(b, 0, 256);

                        if (lidos > 0)
                        {
                            m_readed = Encoding.ASCII.GetString(b, 0, lidos);
                        }
                    }
                    // The event fires on every pass with m_readed, so handlers run on this
                    // background thread.
                    if (dataReceived != null)
                    {
                        dataReceived(m_readed);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private string randomString()
        {
            // A new Random per call, seeded from the clock. Each digit is (int)(NextDouble()*10 -
            // 1): the range -1 to 9 truncates toward zero, so 0.05 gives 0 and 0.95 gives 8; i1
            // and i2 are 0 unless NextDouble returns exactly 0, which gives -1.
            Random r = new Random();
            string s1, s2, i1, i2;
            s1 = "" + (int)(r.NextDouble() * 10 - 1) + (int)(r.NextDouble() * 10 - 1) + (int)(r.NextDouble() * 10 - 1) + (int)(r.NextDouble() * 10 - 1);
            s2 = "" + (int)(r.NextDouble() * 10 - 1) + (int)(r.NextDouble() * 10 - 1) + (int)(r.NextDouble() * 10 - 1) + (int)(r.NextDouble() * 10 - 1);
            i1 = "" + (int)(r.NextDouble() * 1 - 1);
            i2 = "" + (int)(r.NextDouble() * 1 - 1);

            string l = "$GPRMC,170111,A,434" + i1 + "." + s1 + @",N,0111" + i2 + "." + s2 + @",W,000.0,360.0,060199,017.5,W*73";
            
            return l;            
        }
    }
}
