/*
 * Holds one mail message as mutable state: a sender and a single primary receiver, each kept as an
 * EmailAddress, plus address lists for recipients, carbon and blind copies, attachments, custom
 * headers, subject and body text, and the encoding, format, body type and priority settings. The
 * constructor and IEmailMessage.Reset set the same defaults. A reset message matches a new one,
 * except that its collection objects are emptied in place rather than replaced. Clone builds a
 * fresh message through the IEmailMessage setters. Every reference-typed setter refuses null with
 * ArgumentNullException, and the sender and receiver getters throw the same exception until an
 * address has been set.
 */
namespace MiroRex.Mail {
    using System;
    using System.Text;

    [Serializable]
    [CLSCompliant(true)]
    public sealed class EmailMessage : IEmailMessage, ICloneable {
        private BodyFormat bodyFormat;
        private BodyType bodyType;
        private MessagePriority priority;
        /// <summary>
        /// Both stay null until the matching address setter runs. The address and name getters and
        /// the name setters check these for null and throw ArgumentNullException.
        /// </summary>
        private EmailAddress fromAddress = null;
        private EmailAddress toAddress = null;
        /// <summary>
        /// The constructor creates these, and the setters refuse null, so the rest of the class
        /// uses them without null checks.
        /// </summary>
        private EmailAddressCollection recipients = null;
        private EmailAddressCollection bccAddresses = null;
        private EmailAddressCollection ccAddresses = null;
        private AttachmentCollection attachments = null;
        private HeaderCollection headers = null;
        private string subject = null;
        private string body = null;
        private Encoding bodyEncoding = null;

        /// <summary>
        /// Gives each list its own empty collection, so two newly built messages do not share a
        /// list.
        /// </summary>
        public EmailMessage() {
            this.recipients = new EmailAddressCollection();
            this.bccAddresses = new EmailAddressCollection();
            this.ccAddresses = new EmailAddressCollection();
            this.attachments = new AttachmentCollection();
            this.headers = new HeaderCollection();

            this.subject = String.Empty;
            this.body = String.Empty;

            this.bodyEncoding = Encoding.Default;
            this.bodyFormat = BodyFormat.Text;
            this.bodyType = BodyType.Inline;
            this.priority = MessagePriority.Normal;
        }

        /// <summary>
        /// Reachable only through an IEmailMessage reference. It drops both addresses, so
        /// FromAddress, FromName, ToAddress and ToName throw again until an address is set.
        /// </summary>
        void IEmailMessage.Reset() {
            this.fromAddress = null;
            this.toAddress = null;

            // Clearing in place keeps the same collection objects, so a caller still holding one,
            // for example from the Recipients getter, sees it emptied too.
            this.recipients.Clear();
            this.bccAddresses.Clear();
            this.ccAddresses.Clear();
            this.attachments.Clear();
            this.headers.Clear();

            this.subject = String.Empty;
            this.body = String.Empty;

            this.bodyEncoding = Encoding.Default;
            this.bodyFormat = BodyFormat.Text;
            this.bodyType = BodyType.Inline;
            this.priority = MessagePriority.Normal;
        }

        /// <summary>
        /// Reachable only through an ICloneable reference. The result is a new EmailMessage
        /// returned as object.
        /// </summary>
        object ICloneable.Clone() {
            IEmailMessage email = new EmailMessage();

            // The address is set before the name on each side, because the FromName and ToName
            // setters throw unless an address is already present. An address never set stays unset.
            if (this.fromAddress != null) {
                email.FromAddress = this.fromAddress.Address;
                email.FromName = this.fromAddress.Name;
            }
            if (this.toAddress != null) {
                email.ToAddress = this.toAddress.Address;
                email.ToName = this.toAddress.Name;
            }

            // Each collection is cloned through its own Clone, so adding to or removing
            // from the clone's lists does not affect this message.
            email.Recipients = this.recipients.Clone() as EmailAddressCollection;
            email.BccAddresses = this.bccAddresses.Clone() as EmailAddressCollection;
            email.CcAddresses = this.ccAddresses.Clone() as EmailAddressCollection;
            email.Attachments = this.attachments.Clone() as AttachmentCollection;
            email.Headers = this.headers.Clone() as HeaderCollection;

            // Strings cannot change after creation, so sharing them links nothing between the two
            // messages. The clone is given this message's own Encoding object rather than a new
            // one.
            email.Subject = this.subject;
            email.Body = this.body;
            email.BodyEncoding = this.bodyEncoding;
            email.BodyFormat = this.bodyFormat;
            email.BodyType = this.bodyType;
            email.Priority = this.priority;

            return email;
        }

        public string FromAddress {
            get {
                if (this.fromAddress != null) {
                    return this.fromAddress.Address;
                }
                // With no sender set, the getter throws instead of returning null, so FromAddress
                // must be assigned before either sender property is read.
                throw new ArgumentNullException();
            }
            set {
                // Sanity check
                if (value == null) {
                    throw new ArgumentNullException();
                }
                // A replaced address keeps the previous display name when that name is not empty:
                // with stored name N, assigning address A builds new EmailAddress(A, N). With no
                // previous address, or an empty name, the one-argument constructor is used.
                if (this.fromAddress != null && this.fromAddress.Name != String.Empty) {
                    this.fromAddress = new EmailAddress(value, this.fromAddress.Name);
                } else {
                    this.fromAddress = new EmailAddress(value);
                }
            }
        }

        public string FromName {
            get {
                if (this.fromAddress != null) {
                    return this.fromAddress.Name;
                }
                throw new ArgumentNullException();
            }
            set {
                // Sanity check
                if (value == null || this.fromAddress == null) {
                    throw new ArgumentNullException();
                }
                // The name is written into the existing EmailAddress object rather than into a new
                // one, which is why an address must already be present.
                this.fromAddress.Name = value;
            }
        }

        public string ToAddress {
            get {
                if (this.toAddress != null) {
                    return this.toAddress.Address;
                }
                throw new ArgumentNullException();
            }
            set {
                // Sanity check
                if (value == null) {
                    throw new ArgumentNullException();
                }
                // Same name carry-over as FromAddress: a non-empty current name is passed to the
                // new EmailAddress along with the new address.
                if (this.toAddress != null && this.toAddress.Name != String.Empty) {
                    this.toAddress = new EmailAddress(value, this.toAddress.Name);
                } else {
                    this.toAddress = new EmailAddress(value);
                }
            }
        }

        public string ToName {
            get {
                if (this.toAddress != null) {
                    return this.toAddress.Name;
                }
                throw new ArgumentNullException();
            }
            set {
                // Sanity check
                if (value == null || this.toAddress == null) {
                    throw new ArgumentNullException();
                }
                // Like FromName, this updates the current receiver object in place.
                this.toAddress.Name = value;
            }
        }

        public EmailAddressCollection Recipients {
            get {
                return this.recipients;
            }
            set {
                // Sanity check
                if (value != null) {
                    // The given collection is stored, not copied, so later changes the caller
                    // makes to it show up in this message. The other collection setters below
                    // behave the same way.
                    this.recipients = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }

        public EmailAddressCollection BccAddresses {
            get {
                return this.bccAddresses;
            }
            set {
                // Sanity check
                if (value != null) {
                    this.bccAddresses = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }

        public EmailAddressCollection CcAddresses {
            get {
                return this.ccAddresses;
            }
            set {
                // Sanity check
                if (value != null) {
                    this.ccAddresses = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }

        public AttachmentCollection Attachments {
            get {
                return this.attachments;
            }
            set {
                // Sanity check
                if (value != null) {
                    this.attachments = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }

        public HeaderCollection Headers {
            get {
                return this.headers;
            }
            set {
                // Sanity check
                if (value != null) {
                    this.headers = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }

        public string Subject {
            get {
                return this.subject;
            }
            set {
                // Sanity check
                if (value != null) {
                    this.subject = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }

        public string Body {
            get {
                return this.body;
            }
            set {
                // Sanity check
                if (value != null) {
                    this.body = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }

        public Encoding BodyEncoding {
            get {
                return this.bodyEncoding;
            }
            set {
                // Sanity check
                if (value != null) {
                    this.bodyEncoding = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }

        public BodyFormat BodyFormat {
            get {
                return this.bodyFormat;
            }
            set {
                // No range check: any value of the enum type is stored as given, including one
                // outside its named members. The same holds for BodyType and Priority.
                this.bodyFormat = value;
            }
        }

        public BodyType BodyType {
            get {
                return this.bodyType;
            }
            set {
                this.bodyType = value;
            }
        }

        public MessagePriority Priority {
            get {
                return this.priority;
            }
            set {
                this.priority = value;
            }
        }
    }
}
