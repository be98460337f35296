/*
 * Represents one message on a POP server and fetches its header (TOP n 0) or whole text (RETR n)
 * on demand through the client's active connection. ReadHeader and ReadBody send a command with
 * UpdateReceivedLength as callback, which raises progress events synchronously. A small capture
 * object stores the command's data when it finishes without being aborted or rejected. The Ansync
 * variants subscribe to the command's progress and Loaded events instead, store the data there and
 * raise HeaderLoaded or BodyLoaded. Starting handlers cancel a queued command once the data is
 * already present, and the asyncNotify field decides whether progress events are raised
 * synchronously or through BeginInvoke.
 */
using System;

namespace DRADETEC.Net {
    public class MailData : IMailData {
        public event DRADETEC.Net.DataReceiveHandler HeaderDataReceive;

        /// <summary>
        /// When asyncNotify is false, all handlers run synchronously on the calling thread before
        /// this method returns.
        /// </summary>
        protected virtual void OnHeaderDataReceive(DRADETEC.Net.DataReceiveArgs e) {
            if (this.HeaderDataReceive != null) {
                if (this.asyncNotify) {
                    // BeginInvoke takes one target only, so each handler is invoked on its own.
                    foreach (DRADETEC.Net.DataReceiveHandler handler in this.HeaderDataReceive.GetInvocationList()) {
                        handler.BeginInvoke(this, e, null, null);
                    }
                    return;
                }
                this.HeaderDataReceive(this, e);
            }
		}

        public event DRADETEC.Net.DataReceiveHandler BodyDataReceive;

        /// <summary>
        /// Dispatches in the same two modes as header progress, using the asyncNotify value set
        /// just before the call.
        /// </summary>
        protected virtual void OnBodyDataReceive(DRADETEC.Net.DataReceiveArgs e) {
            if (this.BodyDataReceive != null) {
                if (this.asyncNotify) {
                    foreach (DRADETEC.Net.DataReceiveHandler handler in this.BodyDataReceive.GetInvocationList()) {
                        handler.BeginInvoke(this, e, null, null);
                    }
                    return;
                }
                this.BodyDataReceive(this, e);
            }
		}

        public event EventHandler HeaderLoaded;
        /// <summary>
        /// Declared as EventHandler, but the argument passed is a DataLoadedArgs, so handlers must
        /// cast e to read the aborted flag.
        /// </summary>
        protected virtual void OnHeaderLoaded(DRADETEC.Net.DataLoadedArgs e) {
            if (this.HeaderLoaded != null) {
                // Loaded events always go out through BeginInvoke, one handler at a time, so
                // handlers run on a thread-pool thread and must not assume the caller's thread.
                foreach (EventHandler handler in this.HeaderLoaded.GetInvocationList()) {
                    handler.BeginInvoke(this, e, null, null);
                }
			}
		}

        public event EventHandler BodyLoaded;
        /// <summary>
        /// Callers pass DataLoadedArgs here as well, so handlers can cast e just as for
        /// HeaderLoaded.
        /// </summary>
        protected virtual void OnBodyLoaded(EventArgs e) {
            if (this.BodyLoaded != null) {
                foreach (EventHandler handler in this.BodyLoaded.GetInvocationList()) {
                    handler.BeginInvoke(this, e, null, null);
                }
			}
		}

        /// <summary>
        /// Server-side message number placed in the TOP, RETR and DELE commands.
        /// </summary>
        private int mailNumber;
        private string uid;

        public string UID {
            get {
                return this.uid;
            }
        }

        /// <summary>
        /// Message size given at construction; forwarded to TOP and RETR, where it sizes the
        /// receive buffer.
        /// </summary>
        private int length;

        public int Length {
            get {
                return this.length;
            }
        }

        /// <summary>
        /// Bytes received so far for the header, updated by either progress path.
        /// </summary>
        private int headerLoadedLength;

        public int HeaderLoadedLength {
            get {
                return this.headerLoadedLength;
            }
        }

        private int bodyLoadedLength;

        public int BodyLoadedLength {
            get {
                return this.bodyLoadedLength;
            }
        }

        private byte[] data;

        /// <summary>
        /// Each get wraps the stored bytes in a new MemoryStream, so every reader starts at
        /// position 0; null until a RETR has stored data.
        /// </summary>
        public System.IO.Stream DataStream {
            get {
                if(this.data == null) {
                    return null;
                }
                return new System.IO.MemoryStream(this.data);
            }
        }

        private byte[] header;

        public System.IO.Stream HeaderStream {
            get {
                if(this.header == null) {
                    return null;
                }
                return new System.IO.MemoryStream(this.header);
            }
        }

        private DRADETEC.Net.PopClient client;

        internal MailData(int number, string uid, int size, DRADETEC.Net.PopClient pop) {
            this.mailNumber = number;
            this.uid = uid;
            this.length = size;
            this.headerLoadedLength = 0;
            this.bodyLoadedLength = 0;
            this.client = pop;
            this.syncRoot = new object();
        }

        /// <summary>
        /// Shared dispatch mode: the synchronous callback sets it to false and the async progress
        /// handlers set it to true, just before raising progress events.
        /// </summary>
        private bool asyncNotify = false;
        private readonly object syncRoot;

        /// <summary>
        /// Passed as the callback to SendCommandWithCallback; it casts c to MultilineCommand, so it
        /// fits only TOP and RETR commands. A progress event is raised only when ByteCount has
        /// changed since the last report.
        /// </summary>
        private void UpdateReceivedLength(Core.ConnectionBase c) {
            DRADETEC.Pop.Command.MultilineCommand command = (DRADETEC.Pop.Command.MultilineCommand)c;
            if(command is DRADETEC.Pop.Command.TopCommand) {
                if(command.ByteCount != this.headerLoadedLength) {
                    this.headerLoadedLength = command.ByteCount;
                    this.asyncNotify = false;
                    this.OnHeaderDataReceive(new DataReceiveArgs(this.headerLoadedLength));
                }
            }
            if(command is DRADETEC.Pop.Command.RetrCommand) {
                if(command.ByteCount != this.bodyLoadedLength) {
                    this.bodyLoadedLength = command.ByteCount;
                    this.asyncNotify = false;
                    this.OnBodyDataReceive(new DataReceiveArgs(this.bodyLoadedLength));
                }
            }
        }

        /// <summary>
        /// ヘッダを読み込みます (TOP n 0)。読み込み済みならそのまま true です。
        /// </summary>
        public bool ReadHeader() {
            // A stored header is returned at once without network traffic.
            if(this.header != null) {
                return true;
            }
            if(!this.client.Connected) {
                return false;
            }
            // Unlike ReadHeaderAnsync, the synchronous path passes false as the third argument and
            // subscribes no progress handler.
            DRADETEC.Pop.Command.TopCommand command = new DRADETEC.Pop.Command.TopCommand(this.mailNumber, this.length, false);
            // The capture binds this command to this instance, so the Loaded handler can store the
            // header only when the command was neither aborted nor rejected.
            HeaderCapture capture = new HeaderCapture();
            capture.Command = command;
            capture.Owner = this;
            command.Loaded += new EventHandler(capture.CaptureHeader);
            // Cancels the command if another request stored the header before this one starts.
            command.Starting += new Core.ConnectionBase.ConnectionEventHandler(this.SkipIfHeaderLoaded);
            this.client.ActiveConnection.SendCommandWithCallback(command, this.UpdateReceivedLength);
            // True only if the capture stored the header by the time SendCommandWithCallback
            // returned.
            return this.header != null;
        }

        /// <summary>
        /// メール全体を読み込みます (RETR n)。読み込み済みならそのまま true です。
        /// </summary>
        public bool ReadBody() {
            if(this.data != null) {
                return true;
            }
            if(!this.client.Connected) {
                return false;
            }
            // Mirrors ReadHeader for the full message, storing into data instead of header.
            DRADETEC.Pop.Command.RetrCommand command = new DRADETEC.Pop.Command.RetrCommand(this.mailNumber, this.length, false);
            BodyCapture capture = new BodyCapture();
            capture.Command = command;
            capture.Owner = this;
            command.Loaded += new EventHandler(capture.CaptureBody);
            command.Starting += new Core.ConnectionBase.ConnectionEventHandler(this.SkipIfBodyLoaded);
            this.client.ActiveConnection.SendCommandWithCallback(command, this.UpdateReceivedLength);
            return this.data != null;
        }

        /// <summary>
        /// ヘッダを非同期に読み込みます。進み具合は HeaderDataReceive、終わりは HeaderLoaded で分かります。
        /// </summary>
        public void ReadHeaderAnsync() {
            // With the header already stored, HeaderLoaded is raised at once with the aborted flag
            // false; when disconnected, it is raised with true.
            if(this.header != null) {
                this.OnHeaderLoaded(new DataLoadedArgs(false));
                return;
            }
            if(!this.client.Connected) {
                this.OnHeaderLoaded(new DataLoadedArgs(true));
                return;
            }
            // Progress arrives through OnTopReceive and completion through OnTopLoaded, which also
            // detaches both handlers.
            DRADETEC.Pop.Command.TopCommand command = new DRADETEC.Pop.Command.TopCommand(this.mailNumber, this.length, true);
            command.DataReceive += new DRADETEC.Net.DataReceiveHandler(this.OnTopReceive);
            command.Loaded += new EventHandler(this.OnTopLoaded);
            command.Starting += new Core.ConnectionBase.ConnectionEventHandler(this.SkipIfHeaderLoaded);
            this.client.ActiveConnection.SendCommand(command);
        }

        /// <summary>
        /// メール全体を非同期に読み込みます。進み具合は BodyDataReceive、終わりは BodyLoaded で分かります。
        /// </summary>
        public void ReadBodyAnsync() {
            // Same early exits as ReadHeaderAnsync, reported through BodyLoaded.
            if(this.data != null) {
                this.OnBodyLoaded(new DataLoadedArgs(false));
                return;
            }
            if(!this.client.Connected) {
                this.OnBodyLoaded(new DataLoadedArgs(true));
                return;
            }
            DRADETEC.Pop.Command.RetrCommand command = new DRADETEC.Pop.Command.RetrCommand(this.mailNumber, this.length, true);
            command.DataReceive += new DRADETEC.Net.DataReceiveHandler(this.OnRetrReceive);
            command.Loaded += new EventHandler(this.OnRetrLoaded);
            // SkipIfDataLoaded performs the same check as SkipIfBodyLoaded.
            command.Starting += new Core.ConnectionBase.ConnectionEventHandler(this.SkipIfDataLoaded);
            this.client.ActiveConnection.SendCommand(command);
        }

        /// <summary>
        /// Synchronous delete: the result is true unless the command reports IsAborted after
        /// SendCommand returns.
        /// </summary>
        public bool Delete() {
            if(!this.client.Connected) {
                return false;
            }

            DRADETEC.Pop.Command.DeleteCommand command = new DRADETEC.Pop.Command.DeleteCommand(this.mailNumber, false);

            this.client.ActiveConnection.SendCommand(command);

            if(!command.IsAborted) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Returns true as soon as the command is handed to the connection; the outcome of the
        /// delete is not observed here.
        /// </summary>
        public bool DeleteAnsync() {
            if(!this.client.Connected) {
                return false;
            }

            DRADETEC.Pop.Command.DeleteCommand command = new DRADETEC.Pop.Command.DeleteCommand(this.mailNumber, true);

            this.client.ActiveConnection.SendCommand(command);
            return true;
        }

        /// <summary>
        /// Async progress: setting asyncNotify to true makes OnHeaderDataReceive invoke each
        /// handler through BeginInvoke.
        /// </summary>
        private void OnTopReceive(object sender, DRADETEC.Net.DataReceiveArgs e) {
            this.headerLoadedLength = e.ReadLength;
            this.asyncNotify = true;
            this.OnHeaderDataReceive(new DataReceiveArgs(this.headerLoadedLength));
        }

        private void OnRetrReceive(object sender, DRADETEC.Net.DataReceiveArgs e) {
            this.bodyLoadedLength = e.ReadLength;
            this.asyncNotify = true;
            this.OnBodyDataReceive(new DataReceiveArgs(this.bodyLoadedLength));
        }

        /// <summary>
        /// Detaches its handlers so a reused command does not call back twice, then stores Data
        /// whatever IsAborted is and passes the aborted flag to HeaderLoaded.
        /// </summary>
        private void OnTopLoaded(object sender, EventArgs e) {
            DRADETEC.Pop.Command.TopCommand dataLoad = (DRADETEC.Pop.Command.TopCommand)sender;

            dataLoad.DataReceive -= new DRADETEC.Net.DataReceiveHandler(this.OnTopReceive);
            dataLoad.Loaded -= new EventHandler(this.OnTopLoaded);

            this.header = dataLoad.Data;

            this.OnHeaderLoaded(new DataLoadedArgs(dataLoad.IsAborted));
        }

        /// <summary>
        /// Same as OnTopLoaded for the full message, storing the result into data.
        /// </summary>
        private void OnRetrLoaded(object sender, EventArgs e) {
            DRADETEC.Pop.Command.RetrCommand dataLoad = (DRADETEC.Pop.Command.RetrCommand)sender;

            dataLoad.DataReceive -= new DRADETEC.Net.DataReceiveHandler(this.OnRetrReceive);
            dataLoad.Loaded -= new EventHandler(this.OnRetrLoaded);

            this.data = dataLoad.Data;

            this.OnBodyLoaded(new DataLoadedArgs(dataLoad.IsAborted));
        }

        /// <summary>
        /// Starting handlers set Cancel when the requested bytes are already stored, so a queued
        /// duplicate request does not fetch them again.
        /// </summary>
        private void SkipIfBodyLoaded(object sender, Core.ConnectionBase.CancelArgs e) {
            if(this.data != null) {
                e.Cancel = true;
            }
        }

        private void SkipIfDataLoaded(object sender, Core.ConnectionBase.CancelArgs e) {
            if(this.data != null) {
                e.Cancel = true;
            }
        }

        private void SkipIfHeaderLoaded(object sender, Core.ConnectionBase.CancelArgs e) {
            if(this.header != null) {
                e.Cancel = true;
            }
        }

        private void SkipIfMailLoaded(object sender, Core.ConnectionBase.CancelArgs e) {
            if(this.data != null) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Pairs the RETR command with its owner so the Loaded handler can reach both without a
        /// lambda.
        /// </summary>
        private sealed class BodyCapture {
            public DRADETEC.Pop.Command.RetrCommand Command;
            public MailData Owner;

            public void CaptureBody(object sender, EventArgs e) {
                // On failure data stays null, which makes ReadBody return false.
                if(!this.Command.IsAborted && !this.Command.IsRejected) {
                    this.Owner.data = this.Command.Data;
                }
            }
        }

        private sealed class HeaderCapture {
            public DRADETEC.Pop.Command.TopCommand Command;
            public MailData Owner;

            public void CaptureHeader(object sender, EventArgs e) {
                // On failure header stays null, which makes ReadHeader return false.
                if(!this.Command.IsAborted && !this.Command.IsRejected) {
                    this.Owner.header = this.Command.Data;
                }
            }
        }
    }
}
