using System;

namespace MdsApi
{
    /// <summary>
    /// Implements IMessageItem interface.
    /// </summary>
    [Serializable]  
    /// <exclude/>  Excluded from documentation.
    class MessageItem : IMessageItem
    {
        /// <summary>
        /// Value (data) of the item.
        /// </summary>
        protected IValue        itemValue;          // Value (data) of the item
        /// <summary>
        /// ID of the item.
        /// </summary>
        protected FID           itemID;
      
        #region Implementation of IMessageItem

        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override FieldType Type
        {
            get
            {
                return itemValue.Type;
            }
        }


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override int Size
        {
            get
            {
                return itemValue.Size;
            }
        }


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override FID Id
        {
            get
            {
                return itemID;
            }
        }

        #endregion

        #region Implementation of Object

        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;
            if (obj is MessageItem)
                return Equals((MessageItem)obj);
            return false;
        }


        public bool Equals(MessageItem obj)
        {
            if (Id == obj.Id && Type == obj.Type && itemValue.Equals(obj.itemValue))
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion



        #region Constructors

        internal MessageItem(FID fid)
        {
            itemID = fid;
            itemValue = new ValueFlag();		// Create new Flag-item
        }


        internal MessageItem(FID fid, bool val)
        {
            itemID = fid;
            itemValue = new ValueBoolean(val);	// Create new Boolean-item
        }


        internal MessageItem(FID fid, int val)
        {
            itemID = fid;
            itemValue = new ValueInteger(val);	// Create new Integer-item
        }

        internal MessageItem(FID fid, long val)
        {
            itemID = fid;
            itemValue = new ValueInt64(val);	// Create new Int64-item
        }

        internal MessageItem(FID fid, double val)
        {
            itemID = fid;
            itemValue = new ValueDouble(val);	// Create new Double-item
        }


        internal MessageItem(FID fid, string val)
        {
            itemID = fid;
            itemValue = new ValueString(val);	// Create new String-item
        }


        internal MessageItem(FID fid, byte[] val)
        {
            itemID = fid;
            itemValue = new ValueBlob(val);		// Create new Blob-item
        }

        internal MessageItem(FID fid, DateStruct val)
        {
            itemID = fid;
            itemValue = new ValueDate(val);		// Create new Date-item
        }

        internal MessageItem(FID fid, TimeStruct val)
        {
            itemID = fid;
            itemValue = new ValueTime(val);		// Create new Time-item
        }

        internal MessageItem(FID fid, DateTimeStruct val)
        {
            itemID = fid;
            itemValue = new ValueDateTime(val);	// Create new DateTime-item
        }

        internal MessageItem(FID fid, int mantissa, char exponent)
        {
            itemID = fid;
            itemValue = new ValueDecimal(mantissa, exponent);		// Create new ValueDecimal-item
        }

        #endregion

        #region Methods for access to value

        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override bool AsBoolean()
        {
            return itemValue.AsBoolean();
        } // AsBoolean


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override int AsInteger()
        {
            return itemValue.AsInteger();
        } // AsInteger


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override long AsInt64()
        {
            return itemValue.AsInt64();
        } // AsInt64


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override string AsString()
        {
            return itemValue.AsString();
        } // AsString


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override byte[] AsBlob()
        {
            return itemValue.AsBlob();
        } // AsBlob


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override double AsDouble()
        {
            return itemValue.AsDouble();
        } // AsDouble


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override float AsFloat()
        {
            return itemValue.AsFloat();
        } // AsFloat


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override DateStruct AsDate()
        {
            return itemValue.AsDate();
        } // AsDate


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override TimeStruct AsTime()
        {
            return itemValue.AsTime();
        } // AsTime


        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override DateTimeStruct AsDateTime()
        {
            return itemValue.AsDateTime();
        } // AsDateTime

        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override DecimalStruct AsDecimal()
        {
            return itemValue.AsDecimal();
        } // AsDecimal

        /// <inheritdoc/>
        /// <exclude/>  Excluded from documentation.
        public override bool IsUndefined()
        {
            return itemValue.IsUndefined();
        } // IsUndefined

        #endregion
    } // MessageItem
} // MdsApi
