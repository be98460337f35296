/*
 * Builds the CRAM-MD5 reply for SMTP authentication. It decodes the base64 server challenge and
 * computes an HMAC-MD5 over it, keyed with the ASCII password. It then joins the user id and the
 * lowercase hex digest with a space and base64-encodes the result. The nested HmacMd5 follows RFC
 * 2104 on top of KeyedHashAlgorithm. Its inner MD5 takes the ipad block and then the data, and its
 * outer MD5 takes the opad block and then the inner digest.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Core {
	internal class CramMd5Response {
		private string mKey;
		private string mUserid;
		private string mUserpass;
		
		public CramMd5Response(string key, string userid, string userpass) {
			this.mKey      = key;
			this.mUserid   = userid;
			this.mUserpass = userpass;
		}
		
		public string ComputeResponse() {
			// The challenge arrives base64-encoded, and its decoded bytes are the message being
			// authenticated.
			byte[] key  = Convert.FromBase64String(this.mKey);
			// The password bytes serve as the HMAC key, so a non-ASCII password character is
			// reduced by the ASCII encoder before hashing.
			HmacMd5 base64Hmac = new HmacMd5(Encoding.ASCII.GetBytes(this.mUserpass));
			byte[] hmac = base64Hmac.ComputeHash(key);
			// BitConverter.ToString yields text such as "AB-0F-..." for the 16-byte digest;
			// lowercasing and removing dashes gives 32 hex characters, e.g. "user ab0f...".
			string hmd5 = this.mUserid + " " + BitConverter.ToString(hmac).ToLower().Replace("-", "");
			return Convert.ToBase64String(Encoding.ASCII.GetBytes(hmd5));
		}
		
		private class HmacMd5 : KeyedHashAlgorithm {
			private MD5 mMd5;
			private MD5 mOuterMd5;
			/// <summary>
			/// True once the ipad block has been fed to mMd5 for the current hash; the Key setter
			/// refuses changes while it is set.
			/// </summary>
			private bool mHashStarted;
			
			private byte[] mKeyIpad = new byte[64];
			private byte[] mKeyOpad = new byte[64];
			
			public HmacMd5(byte[] passwd) {
				this.HashSizeValue = 128;
				
				this.mMd5 = MD5.Create();
				this.mOuterMd5 = MD5.Create();
				
				// Keys longer than the 64-byte MD5 block are first reduced to their 16-byte MD5
				// digest; shorter keys are copied as they are.
				if(passwd.Length > 64) {
					this.KeyValue = this.mMd5.ComputeHash(passwd);
				}
				else {
					this.KeyValue = (byte[])passwd.Clone();
				}
				
				int iKey = 0;
				
				// Bytes past the key length keep the bare pad constant, which equals XOR with the
				// zero padding that HMAC specifies.
				for(iKey = 0;iKey < 64;iKey++) {
					this.mKeyIpad[iKey] = 0x36;
					this.mKeyOpad[iKey] = 0x5c;
				}
				
				for(iKey = 0;iKey < this.KeyValue.Length;iKey++) {
					this.mKeyIpad[iKey] = (byte)(this.mKeyIpad[iKey] ^ this.KeyValue[iKey]);
					this.mKeyOpad[iKey] = (byte)(this.mKeyOpad[iKey] ^ this.KeyValue[iKey]);
				}
			}
			
			public override byte[] Key {
				get {
					return (byte[])this.KeyValue.Clone();
				}
				set {
					// Changing the key mid-hash would alter the pads after the inner block was
					// already consumed, mixing two keys into one digest.
					if(this.mHashStarted) {
						throw new System.Exception("Cannot change key during hash operation");
					}
				
					if(value.Length > 64){
						this.KeyValue = mMd5.ComputeHash(value);
					}
					else {
						this.KeyValue = (byte[])value.Clone();
					}
				
					int iKey = 0;
				
					for(iKey = 0;iKey < 64;iKey++) {
						this.mKeyIpad[iKey] = 0x36;
						this.mKeyOpad[iKey] = 0x5c;
					}
				
					for(iKey = 0;iKey < KeyValue.Length;iKey++) {
						this.mKeyIpad[iKey] = (byte)( this.mKeyIpad[iKey] ^ this.KeyValue[iKey]);
						this.mKeyOpad[iKey] = (byte)( this.mKeyOpad[iKey] ^ this.KeyValue[iKey]);
					}
				}
			}
			
			/// <summary>
			/// Resets both MD5 instances and the started flag so the next ComputeHash begins a
			/// fresh inner and outer hash.
			/// </summary>
			public override void Initialize() {
				this.mMd5.Initialize();
				this.mOuterMd5.Initialize();
				this.mHashStarted = false;
			}
			
			protected override void HashCore(byte[] array, int ibStart, int cbSize) {
				// The ipad block is fed lazily before the first data chunk, so it is never sent
				// twice within one hash.
				if(!this.mHashStarted){
					this.mMd5.TransformBlock( this.mKeyIpad, 0, 64, this.mKeyIpad, 0 );
					this.mHashStarted = true;
				}
				this.mMd5.TransformBlock( array, ibStart, cbSize, array, ibStart );
			}
			
			protected override byte[] HashFinal() {
				// An empty message reaches HashFinal without any HashCore call, so the ipad block
				// is fed here in that case.
				if(!this.mHashStarted) {
					this.mMd5.TransformBlock( this.mKeyIpad, 0, 64, this.mKeyIpad, 0 );
					this.mHashStarted = true;
				}
				this.mMd5.TransformFinalBlock( new byte[0], 0, 0 );

				// Outer hash: MD5(opad block || inner digest), where the inner digest is 16 bytes.
				this.mOuterMd5.TransformBlock( this.mKeyOpad, 0, 64, this.mKeyOpad, 0 );
				this.mOuterMd5.TransformFinalBlock( this.mMd5.Hash, 0, this.mMd5.Hash.Length );

				// Reset so the same instance can hash again; mOuterMd5 is finished by
				// TransformFinalBlock, so it starts clean next time.
				this.mHashStarted = false;
				return this.mOuterMd5.Hash;
			}
		}
	}
}
