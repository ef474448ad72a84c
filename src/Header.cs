/*
 * Holds one mail header as a name and value pair. The public constructor stores both as given,
 * null included, while the property setters refuse null with ArgumentNullException.
 */
namespace MiroRex.Mail {
    using System;

    [Serializable]
    [CLSCompliant(true)]
    public sealed class Header {
        private string name = null;
        private string value = null;

        /// <summary>
        /// Leaves both fields null. Being private, it can only be called from inside Header.
        /// </summary>
        private Header() {
        }

        public Header(string name, string value) {
            this.name = name;
            this.value = value;
        }

        public string Name {
            get {
                return this.name;
            }
            set {
                // Sanity check
                if (value != null) {
                    this.name = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }

        public string Value {
            get {
                return this.value;
            }
            set {
                // Sanity check
                if (value != null) {
                    this.value = value;
                } else {
                    throw new ArgumentNullException();
                }
            }
        }
    }
}
