/*
 * Client side of a TCP request/result protocol: each command text goes out on a fresh connection
 * through SendData, and its answer is pulled later on another connection through ReceiveData. Both
 * connections run the same handshake: an opening byte, a server-type byte checked against
 * ActiveServerType, an identify byte, then the length-prefixed client ID and an SR_OK reply. The
 * 16-byte token in CmdID links a send to its receive and is replaced after every received block,
 * so FetchSQL can keep pulling further results for the same command. The public methods build text
 * with CmdCoder, send it through SendAndReceiveResult and parse the reply with CmdDecoder; most of
 * them return true on failure.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Data;
using System.IO;

namespace TELDEREL
{
    /// <summary>
    /// Thrown by ReceiveData when the server answers SR_DATANOTREADY, so ReceiveFetchResult can
    /// tell "try again later" apart from real errors and retry without asking the user.
    /// </summary>
    class DataNotReadyYetException:Exception
    {
        public DataNotReadyYetException(String Message)
            : base(Message)
        {
        }
    }

    /// <summary>
    /// Holds the server address, the client ID and the current command token, and keeps the
    /// database details last reported by RetrieveStatus.
    /// </summary>
    public class IOSocketLayer
    {
        private string ServerADDR = "";
        private int ServerPort = 0;
        private string ClientID = "";
        /// <summary>
        /// Selects which server-type byte the handshake in SendData and ReceiveData must receive.
        /// </summary>
        private DBType CurServerType;

        /// <summary>
        /// The db* fields are filled by RetrieveStatus from the server's GETCPARAM answer; the
        /// matching properties also let callers overwrite them.
        /// </summary>
        private string dbServer = "";
        private string dbServerPort = "";
        private string dbDBName = "";
        private bool dbConnected = false;
        private string dbSQLDialect = "";
        private string dbOSAuthent = "";
        private string dbUser = "";
        private string dbParam = "";


        /// <summary>
        /// With a 300 ms pause, ReceiveFetchResult waits about 1.5 s in total before its first
        /// prompt: 300 ms in SendAndReceiveResult, then four silent retries of 300 ms each, and the
        /// fifth not-ready reply shows the dialog.
        /// </summary>
        private const int SILENT_DATARETRY_COUNT = 5;
        private const int WAITMSEC_BETWEEN_DATARETRY = 300;


        /// <summary>
        /// First byte the client sends on a new connection: 1 opens a send session and 2 opens a
        /// receive session. The value 3 is the acknowledgement sent after a data block has been
        /// received.
        /// </summary>
        public const byte CC_ILLSENDDATA = 1;
        public const byte CC_ILLRECEIVEDATA = 2;
        public const byte CC_OK = 3;


        /// <summary>
        /// Server-type bytes expected in the handshake; the one that must match is chosen by
        /// ActiveServerType.
        /// </summary>
        public const byte SR_GLAOS_IB = 17;
        public const byte SR_GLAOS_MY = 18;
        public const byte SR_GLAOS_MS = 19;
        public const byte SR_GLAOS_OR = 20;


        /// <summary>
        /// Status bytes read from the server during the handshake and after a result request.
        /// </summary>
        public const byte SR_OK = 0;       
        public const byte SR_IDENTIFY_YS = 1;
        public const byte SR_DATA = 2;
        public const byte SR_DATANOTREADY = 3;
        public const byte SR_UNAUTHORIZED = 4;
        
        CmdCoder cmc;
        CmdDecoder cmdec;
        MDLogger LO;

        /// <summary>
        /// Token of the last sent command. SendData clears it and then sets it, ReceiveData sends
        /// it and replaces it, and it is null after a failed send.
        /// </summary>
        byte[]  CmdID; 
        /// <summary>
        /// Base conctructor.
        /// </summary>
        /// <param name="mlo">MDLogger object for save all errors</param>
        public IOSocketLayer(MDLogger mlo,String SrvAddr,int port,String CID,byte[] dpw, byte[] epw, byte[] spw, DBType ServerType)
        {
            // Only the address, port, client ID, server type and logger are kept; each instance
            // talks to one fixed server.
            CurServerType = ServerType;
            ServerADDR = SrvAddr;
            ServerPort = port;
            ClientID = CID;
           
            CmdID = null;
            LO = mlo;
            cmc = new CmdCoder(LO);
            cmdec = new CmdDecoder(LO);
        }

        public DBType ActiveServerType
        {
            get { return CurServerType; }
        }

        public string GlaosServer
        {
            // Formats the endpoint as name and port, e.g. port 4000 gives "name:4000".
            get { return ServerADDR + ":" + ServerPort.ToString(); }
        }

        public string DBServer
        {
            get { return dbServer; }
            set { dbServer = value; }
        }

        public string DBServerPort
        {
            get { return dbServerPort; }
            set { dbServerPort = value; }
        }

        public string DBDBName
        {
            get { return dbDBName; }
            set { dbDBName = value; }
        }

        public bool DBConnected
        {
            get { return dbConnected; }
            set { dbConnected = value; }
        }

        public string DBSQLDialect
        {
            get { return dbSQLDialect; }
            set { dbSQLDialect = value; }
        }

        public string DBOSAuthent
        {
            get { return dbOSAuthent; }
            set { dbOSAuthent = value; }
        }

        public string DBUser
        {
            get { return dbUser; }
            set { dbUser = value; }
        }

        public string DBParam
        {
            get { return dbParam; }
            set { dbParam = value; }
        }


        /// <summary>
        /// Try send command and wait for answer. If requested - looping.
        /// </summary>
        /// <param name="CmdToSend">Glaos command to send.</param>
        /// <param name="waitforresult">True - waiting, False - no waiting.</param>
        /// <param name="Result">Glaos receive text command</param>
        /// <returns></returns>
        private bool SendAndReceiveResult(String CmdToSend,bool waitforresult,out String Result)
        {
            // Clearing the token first means a failed send leaves no stale token that a later
            // receive could reuse.
            Result = "";
            CmdID = null;

            try
            {
                // SendData throws on any protocol or network failure; the error is shown here and
                // true is returned as the failure flag.
                SendData(UTF8Encoding.UTF8.GetBytes(CmdToSend));
            }
            catch (Exception E)
            {
                LO.DisplayErrMsg(E.Message,MDLogger.smsg_SendingDataError);
                return true;
            }
            // With no wait requested, no answer is fetched and Result stays empty; Disconnect uses
            // this.
            if (waitforresult == false)
            {
                return false;
            }

            // Gives the server a first head start before polling. False is returned even if the
            // user cancels the fetch, in which case Result is "".
            System.Threading.Thread.Sleep(WAITMSEC_BETWEEN_DATARETRY);
            Result = ReceiveFetchResult();
            return false;
        }

        /// <summary>
        /// Polls ReceiveData until data arrives or the user cancels. On cancel it returns "". If
        /// the server's status byte is neither DATA nor DATANOTREADY, ReceiveData returns null and
        /// that null is passed on.
        /// </summary>
        private string ReceiveFetchResult()
        {
            string tr = "";
            DialogResult dr;
            
            int retrywait = 0;

            while (true)
            {
                // dr is reset on every pass so that a successful receive, which leaves it None,
                // ends the loop with the data.
                dr = DialogResult.None;
                try
                {
                    tr = ReceiveData();
                }
                catch (DataNotReadyYetException DNRE)
                {
                    // After five not-ready replies in a row the counter is reset, so the next
                    // round again gets four silent retries before another prompt.
                    retrywait++;
                    if (retrywait >= SILENT_DATARETRY_COUNT)
                    {
                        retrywait = 0;
                        dr = LO.DisplayQuestionRetryCancel(DNRE.Message, MDLogger.smsg_ReceiveDataError);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(WAITMSEC_BETWEEN_DATARETRY);
                        continue;
                    }
                }
                catch (Exception E)
                {
                    // Any other failure prompts at once. A Retry answer, which is neither None nor
                    // Cancel, runs the loop again.
                    dr = LO.DisplayQuestionRetryCancel(E.Message, MDLogger.smsg_ReceiveDataError);
                }

                if (dr == DialogResult.None)
                {
                    return tr;
                }
                if (dr == DialogResult.Cancel)
                {
                    break;
                }
            }
            return "";
        }

        /// <summary>
        /// Fills the whole buffer, because one Receive call may return fewer bytes than asked. It
        /// stops early only when Receive returns 0, so callers compare the returned count with the
        /// expected size, e.g. 16 for a token.
        /// </summary>
        private int ReceiveDataBlock(Socket sock, ref byte[] buffer)
        {
            int recsize = buffer.Length;            
            int res = 0;
            int r = 0;
            do
            {
                r = sock.Receive(buffer, res, recsize, SocketFlags.None);
                res = res + r;
                recsize = recsize - r;
            } while (recsize > 0 && r > 0);
            return res;
        }

        /// <summary>
        /// Reads exactly size bytes in chunks of at most 8192, e.g. 20000 bytes take at least three
        /// calls. Size 0 skips the loop and returns an empty array. A short result means the peer
        /// closed early. Negative sizes are rejected by the caller before this is reached.
        /// </summary>
        private byte[] ReceiveSizedBlock(Socket sock, int size)
        {
            MemoryStream ms = new MemoryStream();
            byte[] chunk = new byte[Math.Min(size, 8192)];
            int left = size;
            while (left > 0)
            {
                int r = sock.Receive(chunk, 0, Math.Min(left, chunk.Length), SocketFlags.None);
                if (r <= 0)
                    break;
                ms.Write(chunk, 0, r);
                left -= r;
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Delivers one command over a new connection and stores the server's 16-byte token in
        /// CmdID. Every failure is thrown, and the finally block closes the socket on all paths.
        /// </summary>
        public void SendData(byte[] whatToSend)
        {
            CmdID = null;
            Socket sock = null;
            /*
             * PROTOKOL:
             * 1. Check server version (Byte 0x01)
             * 2. Send data type (Byte 0x01)
             * 3. Send content length (DWord 4Byte)
             * 4. Send content (n-bytes)
             * 5. Receive ACK (where 0x00 = OK, 0x01 = Data could be not delivered
             * 6. Close connection
             */
            try
            {
                // Создаем IPHostEntry на основе имени хоста
                IPHostEntry ipHostInfo = Dns.GetHostEntry(ServerADDR);
                // Создаем конечную точку
                EndPoint endPoint = new IPEndPoint(Array.Find(ipHostInfo.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork), ServerPort);
                // Создаем объект Socket
                sock = new Socket(AddressFamily.InterNetwork,SocketType.Stream, ProtocolType.Tcp);
                // Подключаемся к серверу
                sock.Connect(endPoint);

                if (sock.Connected == false)
                {
                    throw new Exception(MDLogger.smsg_CantConnectToServer + ServerADDR + ":" + ServerPort.ToString());
                }

                // 1 informs the server that we want to send a command
                byte[] bPrimer = new byte[1];
                bPrimer[0] = CC_ILLSENDDATA;
                sock.Send(bPrimer, 1, SocketFlags.None);

                // The server answers the opening byte with its type byte. A mismatch against
                // ActiveServerType throws a message naming the expected type, which stops talking
                // to a server of the wrong kind.
                if (sock.Receive(bPrimer, 1, SocketFlags.None) != 1)
                {
                    throw new Exception(MDLogger.smsg_NoDataReceive);
                }
                switch (ActiveServerType)
                {
                    case DBType.MYSQL:
                        if (bPrimer[0] != SR_GLAOS_MY)
                            throw new Exception(MDLogger.smsg_WrongProtocolNoMY);
                        break;
                    case DBType.MSSQL:
                        if (bPrimer[0] != SR_GLAOS_MS)
                            throw new Exception(MDLogger.smsg_WrongProtocolNoMS);
                        break;
                    case DBType.ORACLE:
                        if (bPrimer[0] != SR_GLAOS_OR)
                            throw new Exception(MDLogger.smsg_WrongProtocolNoOR);
                        break;
                    default:
                        if (bPrimer[0] != SR_GLAOS_IB)
                            throw new Exception(MDLogger.smsg_WrongProtocolNoIB);
                        break;
                }
                

                if (sock.Receive(bPrimer, 1, SocketFlags.None) != 1)
                {
                    throw new Exception(MDLogger.smsg_NoDataReceive);
                }
                // A second byte must confirm that the server is ready for identification before
                // the client ID is sent.
                if (bPrimer[0] != SR_IDENTIFY_YS)                    
                    throw new Exception(MDLogger.smsg_UnknownServerAnswer);

                // sending user identification
                // 4 Byte = length of user id string
                byte[] ClientIDBuf = UTF8Encoding.UTF8.GetBytes(ClientID);
                // The length prefix is the 4-byte int from BitConverter in host byte order, e.g. a
                // 2-byte ID gives 02 00 00 00 on a little-endian host; ReceiveData reads the
                // server's length prefix as little-endian.
                byte[] lenclientIDBuf = BitConverter.GetBytes(ClientIDBuf.Length);
                sock.Send(lenclientIDBuf, lenclientIDBuf.Length, SocketFlags.None);
                sock.Send(ClientIDBuf, SocketFlags.None);

                if (sock.Receive(bPrimer, 1, SocketFlags.None) != 1)
                {
                    throw new Exception(MDLogger.smsg_NoDataReceive);
                }

                // Any status other than SR_OK after identification counts as a rejected client.
                if (bPrimer[0] != SR_OK)
                {
                    throw new Exception(MDLogger.smsg_AuthFailed);
                }


                //sending length of data blok and his full content
                EncodeBlock(whatToSend);

                byte[] lenDataBuf = BitConverter.GetBytes(whatToSend.Length);
                sock.Send(lenDataBuf, lenDataBuf.Length, SocketFlags.None);
                sock.Send(whatToSend, SocketFlags.None);

                if (sock.Receive(bPrimer, 1, SocketFlags.None) != 1)
                {
                    throw new Exception(MDLogger.smsg_NoDataReceive);
                }

                // The server acknowledges the payload with one status byte before it issues the
                // token.
                if (bPrimer[0] != SR_OK)
                {
                    throw new Exception(MDLogger.smsg_ServerDsntAcceptData);
                }

                // after sendin date expexted receiving 16 ut8-byte token identificator of comand.
                CmdID = new byte[16];
                // Fewer than 16 bytes means the connection ended early; the partly filled CmdID
                // stays set while the exception propagates.
                if (ReceiveDataBlock(sock, ref CmdID) != 16)
                {
                    throw new Exception(MDLogger.smsg_NoDataReceive);
                }

                sock.Shutdown(SocketShutdown.Both);
                sock.Close();
            }
            finally
            {
                if (sock != null) sock.Close();
            }

        }

        /// <summary>
        /// Receive data via TCP-IP protocol from Glaos.
        /// In no data avaible, returns SQL command with Error code
        /// </summary>
        /// <returns>Receive data, or Error code in case of no data avaible</returns>
        public string ReceiveData()
        {
            /*
             * PROTOKOL:
             * 1. Check server version (Byte 0x01)
             * 2. Send data type (Byte 0x02)
             * 3. Send command ID (Token ut8-byte)
             * 4. Receive answer (n-bytes, where n>= 4b, 4b-status code) No data available, data not ready status. Checksum error.
             * 5. In case of data no available repeat a step 4.
             * 6. Send ack 0x03
             * 7. Close connection
             */

            string retPacket = null;
            Socket sock = null;
            try
            {
                // Создаем IPHostEntry на основе имени хоста
                IPHostEntry ipHostInfo = Dns.GetHostEntry(ServerADDR);
                // Создаем конечную точку
                EndPoint endPoint = new IPEndPoint(Array.Find(ipHostInfo.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork), ServerPort);
                // Создаем объект Socket
                sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Подключаемся к серверу
                sock.Connect(endPoint);

                if (sock.Connected == false)
                {
                    throw new Exception(MDLogger.smsg_CantConnectToServer);
                }

                // Same handshake as SendData, but opened with the receive-session byte.
                byte[] bPrimer = new byte[1];
                bPrimer[0] = CC_ILLRECEIVEDATA;
                sock.Send(bPrimer, 1, SocketFlags.None);

                if (sock.Receive(bPrimer, 1, SocketFlags.None) != 1)
                {
                    throw new Exception(MDLogger.smsg_NoDataReceive);
                }
                switch (ActiveServerType)
                {
                    case DBType.MYSQL:
                        if (bPrimer[0] != SR_GLAOS_MY)
                            throw new Exception(MDLogger.smsg_WrongProtocolNoMY);
                        break;
                    case DBType.MSSQL:
                        if (bPrimer[0] != SR_GLAOS_MS)
                            throw new Exception(MDLogger.smsg_WrongProtocolNoMS);
                        break;
                    case DBType.ORACLE:
                        if (bPrimer[0] != SR_GLAOS_OR)
                            throw new Exception(MDLogger.smsg_WrongProtocolNoOR);
                        break;
                    default:
                        if (bPrimer[0] != SR_GLAOS_IB)
                            throw new Exception(MDLogger.smsg_WrongProtocolNoIB);
                        break;
                }

                

                if (sock.Receive(bPrimer, 1, SocketFlags.None) != 1)
                {
                    throw new Exception(MDLogger.smsg_NoDataReceive);
                }
                if (bPrimer[0] != SR_IDENTIFY_YS)
                    throw new Exception(MDLogger.smsg_UnknownServerAnswer);

                // sending user identification
                // 4 Byte = length of user id string
                byte[] ClientIDBuf = UTF8Encoding.UTF8.GetBytes(ClientID);
                byte[] lenclientIDBuf = BitConverter.GetBytes(ClientIDBuf.Length);
                sock.Send(lenclientIDBuf, lenclientIDBuf.Length, SocketFlags.None);
                sock.Send(ClientIDBuf, SocketFlags.None);

                if (sock.Receive(bPrimer, 1, SocketFlags.None) != 1)
                {
                    throw new Exception(MDLogger.smsg_NoDataReceive);
                }

                if (bPrimer[0] != SR_OK)
                {
                    throw new Exception(MDLogger.smsg_AuthFailed);
                }

                //prepare copy  of command Id
                byte[] CmdIDCpy = new byte[CmdID.Length];
                CmdID.CopyTo(CmdIDCpy, 0);

                //Encode data only
                EncodeBlock(CmdIDCpy);
                sock.Send(CmdIDCpy);

                // Test dat a availibility              
                if (sock.Receive(bPrimer, 1, SocketFlags.None) != 1)
                {
                    throw new Exception(MDLogger.smsg_NoDataReceive);
                }

                //Data not ready yet
                if (bPrimer[0] == SR_DATANOTREADY)
                {
                    throw new DataNotReadyYetException(MDLogger.smsg_DataNotReadyYet);
                }

                // A status of SR_DATA is followed by a 4-byte length, the data and then a new
                // token; any other status skips this block and null is returned.
                if (bPrimer[0] == SR_DATA)
                {

                    // data available, receive dataheader (4-bytes length) and data itself, 
                    // and ack no get data again.
                    int recSize = 0;
                    byte[] lenBuffer = new byte[4];
                    if ( ReceiveDataBlock(sock,ref lenBuffer) != 4)
                    {
                        throw new Exception(MDLogger.smsg_NoDataReceive);
                    }
                    // Read as little-endian, e.g. bytes 10 27 00 00 (hex) give 16 + 39*256 =
                    // 10000. A top byte of 0x80 or more makes the value negative, which is
                    // rejected next.
                    recSize = lenBuffer[0] + (lenBuffer[1] << 8) + (lenBuffer[2] << 16) + (lenBuffer[3] << 24);
                    if (recSize < 0)
                    {
                        throw new Exception(MDLogger.smsg_NoDataReceive);
                    }
                    bPrimer = ReceiveSizedBlock(sock, recSize);
                    if (bPrimer.Length != recSize)
                    {
                        throw new Exception(MDLogger.smsg_NoDataReceive);
                    }
                    // data blok decode
                    DecodeBlock(bPrimer);
                    // The received bytes are decoded in place and then read as UTF-8 text.
                    retPacket = UTF8Encoding.UTF8.GetString(bPrimer, 0, bPrimer.Length);
                    // send ack
                    bPrimer = new byte[] { CC_OK };
                    sock.Send(bPrimer, 1, SocketFlags.None);

                    // Replacing CmdID with the new token lets the next ReceiveData, e.g. from
                    // FetchSQL, ask for the following block instead of the same one.
                    CmdID = new byte[16];
                    if (ReceiveDataBlock(sock, ref CmdID) != 16)
                    {
                        throw new Exception(MDLogger.smsg_NoDataReceive);
                    }
                    sock.Shutdown(SocketShutdown.Both);
                    sock.Close();

                }
            }
            finally
            {
                if (sock != null) sock.Close();
            }

            return retPacket;
        }


        /// <summary>
        /// Decrypt the whole data packet after receiving.
        /// </summary>
        /// <param name="buffer">Data for  Decrypt.</param>
        public void DecodeBlock(byte[] buffer)
        {
            //Do nothing now
        }

        /// <summary>
        /// Crypt the whole data packet before sending, for security.
        /// </summary>
        /// <param name="buffer">Data for  Encrypt.</param>
        public void EncodeBlock(byte[] buffer)
        {
            //Do nothing now
        }


        #region FACE

        /// <summary>
        /// Initialize connection, if failed (For some reason, returns true)
        /// </summary>
        /// <param name="ResultText"></param>
        /// <returns></returns>
        public bool InitConnection(out string ResultText)
        {
            // Sends LOGIN and waits for the reply. True is returned if the send failed or if the
            // decoder reports an error; ResultText carries the decoded message.
            String buff = "";
            ResultText = "";

            if (SendAndReceiveResult(cmc.CreateCommand("LOGIN", true),true, out buff) == true)
            {
                return true;
            }

            cmdec.LoadCMD(buff);
            if (cmdec.DecodeToString(out ResultText) == true)
            {
                return true;
            }

            //everything is ok now, return false
            return false;         
        }

        /// <summary>
        /// Retrieve status of server, if failed (For some reason, returns true)
        /// </summary>
        /// <param name="ResultText"></param>
        /// <returns></returns>
        public bool RetrieveStatus(out string ResultText)
        {
            string tempRes;

            // The fields are reset before asking, so a failed request leaves "unknown" or empty
            // values behind. dbOSAuthent and dbParam are not reset and keep their earlier values
            // when their keys are missing.
            dbConnected = false;
            dbServer = "unknown";
            dbDBName = "";
            dbSQLDialect = "";
            dbServerPort = "";
            dbUser = "unknown";

            // On a send failure ResultText is "" and the fields keep the reset values.
            if (SendAndReceiveResult(cmc.CreateCommand("GETCPARAM", true),true, out ResultText) == true)
            {
                return true;
            }
            cmdec.LoadCMD(ResultText);
            // Each key found in the GETCPARAM answer overwrites its field, and a missing key
            // leaves the reset value.
            if (cmdec.FindParam("DBSERVER", out tempRes) == true)
            {
                dbServer = tempRes;                
            }

            if (cmdec.FindParam("DBNAME", out tempRes) == true)
            {
                dbDBName = tempRes;               
            }

           if (cmdec.FindParam("DBUSER", out tempRes) == true)
            {
                dbUser = tempRes;                
            }

            if (cmdec.FindParam("DBCON", out tempRes) == true)
            {
                // Only the exact text "1" counts as connected; anything else, including "true",
                // gives false.
                dbConnected = tempRes == "1";
            }

            if (cmdec.FindParam("SQLDL", out tempRes) == true)
            {
                dbSQLDialect = tempRes;
            }

            if (cmdec.FindParam("PORT", out tempRes) == true)
            {
                dbServerPort = tempRes;
            }

            if (cmdec.FindParam("OSAUT", out tempRes) == true)
            {
                dbOSAuthent = tempRes;
            }
            if (cmdec.FindParam("DBPARAM", out tempRes) == true)
            {
                dbParam = tempRes;
            }

            // The answer is decoded to text after the parameter lookups, so the fields are filled
            // even when this step reports an error.
            if (cmdec.DecodeToString(out ResultText) == true)
            {
                return true;
            }

            //everything is ok now, return false
            return false;
        }

        /// <summary>
        /// Try to disconnect glaos session.
        /// </summary>
        public void Disconnect()
        {
            // No answer is awaited and the result flag is ignored, so logout errors reach the user
            // only through SendData's error message.
            string retdata;
            // disconnect - closing session, it's not need be success
            SendAndReceiveResult(cmc.CreateCommand("LOGOUT", true), false, out retdata);
        }



        /// <summary>
        /// Connect to DB via Glaos.
        /// </summary>
        /// <param name="ConnectParam">Database access parameters</param>
        /// <param name="ResultText">Message to user</param>
        /// <returns></returns>
        public bool ConnectToDB(DPFItem ConnectParam, out String ResultText)
        {
            // CreateCommand starts a new command and AddParam appends to it; the finished text is
            // taken by SayEncodedCMD below, unlike InitConnection, which uses CreateCommand's
            // return value directly.
            cmc.CreateCommand("CONNECT", true);
            cmc.AddParam("DBTYPE", ConnectParam.DBTYPE);
            cmc.AddParam("DBNAME", ConnectParam.DBPATH);
            cmc.AddParam("USER", ConnectParam.USER);
            cmc.AddParam("PASSWORD", ConnectParam.PSSW);

            // Extra parameters depend on the database tag: for the IBFB tag ":" is appended to the
            // host, and the optional values are added only when they are not String.Empty. An
            // unmatched tag sends no DBSERVER at all.
            switch (ConnectParam.DBTYPE)
            {
                case MDLogger.contag_IBFB:
                    cmc.AddParam("DBSERVER", ConnectParam.DBHOST + ":");
                    if (ConnectParam.IBSQLDIALECT != String.Empty)
                    {
                        cmc.AddParam("SQLDIALECT", ConnectParam.IBSQLDIALECT);
                    }
                    if (ConnectParam.IBROLE != String.Empty)
                    {
                        cmc.AddParam("ROLE", ConnectParam.IBROLE);
                    }
                    if (ConnectParam.IBDEFCHARSET != String.Empty)
                    {
                        cmc.AddParam("CHARSET", ConnectParam.IBDEFCHARSET);
                    }
                    break;
                case MDLogger.contag_MYSQL:
                    cmc.AddParam("DBSERVER", ConnectParam.DBHOST);
                    if (ConnectParam.MYDBPORT != String.Empty)
                    {
                        cmc.AddParam("DBPORT", ConnectParam.MYDBPORT);
                    }
                    break;
                case MDLogger.contag_MSSQL:
                    cmc.AddParam("DBSERVER", ConnectParam.DBHOST);
                    if (ConnectParam.MSOSAUT != String.Empty)
                    {
                        cmc.AddParam("OSAUT", ConnectParam.MSOSAUT);
                    }
                    break;
            }
            String RecAnsw="";
            // The reply is decoded even when the send failed. The result is true if either step
            // failed, and ResultText always comes from the decoder.
            bool retVal = SendAndReceiveResult(cmc.SayEncodedCMD(), true, out RecAnsw);
            cmdec.LoadCMD(RecAnsw);
            if (cmdec.DecodeToString(out ResultText) == true || retVal)
            {
                return true;
            }

            //everything is ok now, return false         
            return false;
        }


        /// <summary>
        /// Download GLAOS.DPF from GLAOSServer.
        /// </summary>
        /// <param name="DPFName">Name of local saved file.</param>
        /// <returns></returns>
        public bool DownloadDPF(String DPFName,out String ResultString)
        {
            // Requests the database list and lets the decoder write it to the file DPFName; the
            // send failure flag and the decoder's result are ORed.
            cmc.CreateCommand("GETDBLIST", true);

            String rdata;
            bool res;
            res = SendAndReceiveResult(cmc.SayEncodedCMD(),true, out rdata);
            cmdec.LoadCMD(rdata);
            res = cmdec.DecodeToFile(DPFName, out ResultString) || res;
            return res;
        }


        /// <summary>
        /// Send a SQL command to the Glaos for executing
        /// and passed out a result in  result array.
        /// </summary>
        /// <param name="SQLmsg">SQL text.</param>
        /// <param name="tds">DataSet where will be passed out results</param>
        /// <param name="ResultString">Status message.</param>
        /// <returns></returns>
        public bool SendSQLCommand(String SQLmsg, ref DataSet tds, out String ResultString)
        {
            // The wait cursor is restored in finally, so an exception from the coder or decoder
            // does not leave it showing.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The false flag marks the text as an SQL statement rather than a keyword command
                // such as "COMMIT".
                cmc.CreateCommand(SQLmsg, false);
                String rdata;
                bool ret;

                ret = SendAndReceiveResult(cmc.SayEncodedCMD(),true, out rdata);
                cmdec.LoadCMD(rdata);
                // The decoder fills tds from the reply. A send failure still yields true even if
                // decoding succeeds.
                ret = cmdec.DecodeSQLToString(ref tds, out ResultString) || ret;
                return ret;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Send a FETCH message to the Glaos.
        /// </summary>
        /// <param name="tds">Append to this DataSet new datarows from glaos server.</param>
        /// <param name="ResultString">Status data from Glaos server.</param>
        /// <returns></returns>
        public bool FetchSQL(ref DataSet tds, out String ResultString)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Sends nothing: it pulls the next block using the token left in CmdID by the
                // previous ReceiveData, so it must follow a SendSQLCommand or an earlier FetchSQL.
                cmdec.LoadCMD(ReceiveFetchResult());
                bool ret;
                ret = cmdec.DecodeSQLToString(ref tds, out ResultString);
                return ret;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Send a ROLLBACK command to the Glaos.
        /// </summary>
        /// <returns>Result status from Glaos server.</returns>
        public String sendRollBack()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                cmc.CreateCommand("ROLLBACK", true);
                String RecAnswer;
                // The send failure flag is ignored; on failure the decoder gets "" and its message
                // is returned. RecAnswer is reused to hold the decoded status text.
                SendAndReceiveResult(cmc.SayEncodedCMD(),true, out RecAnswer);
                cmdec.LoadCMD(RecAnswer);
                cmdec.DecodeToString(out RecAnswer);
                return RecAnswer;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Send a COMMIT command to the Glaos.
        /// </summary>
        /// <returns>Result status from Glaos server.</returns>
        public String sendCommit()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                cmc.CreateCommand("COMMIT", true);
                String RecAnswer;
                // Same pattern as sendRollBack: the send flag is ignored and the decoded reply is
                // returned as the status.
                SendAndReceiveResult(cmc.SayEncodedCMD(),true, out RecAnswer);
                cmdec.LoadCMD(RecAnswer);
                cmdec.DecodeToString(out RecAnswer);
                return RecAnswer;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
