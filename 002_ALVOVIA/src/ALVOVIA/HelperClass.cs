using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Foundation;
using UIKit;
using CoreText;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using ALVOVIA.BLL;


namespace ALVOVIA
{
    /// <summary>
    /// helper
    /// </summary>
    public partial class Helper
    {
		public Helper()
		{
		}
    }


    public static class Extension
    {
        /// <summary>
        /// Calls fn on each item in list order. A null list throws, and fn must not add or remove
        /// items, or the foreach throws InvalidOperationException.
        /// </summary>
        public static void Each<T>(this List<T> list,Action<T> fn)
        {
            foreach(T item in list)
            {
                fn(item);
            }
        }
            
    }

    public static class UIKitExtension
    {
        public static void SetRadius(this UIView view,nfloat n)
        {
            // CornerRadius alone does not clip subviews or contents unless the layer's
            // MasksToBounds is also set.
            view.Layer.CornerRadius = n;
        }

        public static void SetBorder(this UIView view,nfloat width,UIColor color)
        {
            // The border takes the CGColor of color, so color must not be null.
            view.Layer.BorderColor = color.CGColor;
            view.Layer.BorderWidth = width;
        }
    }

    /// <summary>
    /// This class that stands for key/value object
    /// </summary>
    public class KV
    {
        /// <summary>
        /// The key.
        /// </summary>
        int key;

        /// <summary>
        /// Sets the key.
        /// </summary>
        /// <value>The key.</value>
        public int Key{ set { key = value; }}

        /// <summary>
        /// The value.
        /// </summary>
        string value;

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value{ set { this.value = value; }}


        /// <summary>
        /// The default pair is key -1 with an empty value. Both properties are write-only, so the
        /// fields can be read only inside the class.
        /// </summary>
        public KV():this(-1,"")
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KV"/> class.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public KV (int key,string value)
        {
            this.key=key; this.value=value;
        }
    }

    /// <summary>
    /// This class that stands for key/value object
    /// </summary>
    public class VV
    {
        /// <summary>
        /// The key.
        /// </summary>
        string key;

        /// <summary>
        /// Sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key{ set { key = value; }}

        /// <summary>
        /// The value.
        /// </summary>
        string value;

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value{ set { this.value = value; }}


        /// <summary>
        /// The default pair is two empty strings. As in KV, the fields can be read only inside the
        /// class.
        /// </summary>
        public VV():this("","")
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VV"/> class.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public VV (string key,string value)
        {
            this.key=key; this.value=value;
        }
    }
}
