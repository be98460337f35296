namespace ImapSupport {
	internal partial class SessionState {
		/// <summary>選択中のメールボックスのメール数です (未選択は null)。</summary>
		public int? ExistsCount {
			get { return this.number; }
			set { this.number = value; }
		}

		/// <summary>選択中のメールボックスのエンコード名です (未選択は null)。</summary>
		public string MailboxName {
			get { return this.text; }
			set { this.text = value; }
		}
	}
}
