/*
 * Holds one controller log line with an occurrence time, a severity and a message, keyed by
 * controllerlogid. Two read-only properties split messages of the form [source] detail on each
 * read, using static compiled regexes shared by all instances, and return null when the message
 * lacks that shape.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Lantavex.Base;
using Lantavex.Entity;
using JalnoTro;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace JalnoTro
{
    public class controllerlog : BaseModel, IKeyEquatable<controllerlog>, IComparableByKey<controllerlog>
    {
        // для выборки источника события из сообщения
        private static Regex sourceRegex = new Regex(@"^\[(.+)\]", RegexOptions.Compiled);

        // для выборки подробностей
        private static Regex detailRegex = new Regex(@"^\[.+\]\s*(.+)$", RegexOptions.Compiled);

        private int _controllerlogid;
        private int _controllerid;
        private System.DateTime _occuredat;
        private ArduinoSeverityLevel _severity;
        private string _message;
        private controller _controller;
        public int controllerlogid
        {
            get
            {
                return _controllerlogid;
            }
            set
            {
                SetProperty(ref _controllerlogid, value, "controllerlogid");
            }
        }

        public int controllerid
        {
            get
            {
                return _controllerid;
            }
            set
            {
                SetProperty(ref _controllerid, value, "controllerid");
            }
        }

        public System.DateTime occuredat
        {
            get
            {
                return _occuredat;
            }
            set
            {
                SetProperty(ref _occuredat, value, "occuredat");
            }
        }

        public ArduinoSeverityLevel severity
        {
            get
            {
                return _severity;
            }
            set
            {
                SetProperty(ref _severity, value, "severity");
            }
        }

        public string message
        {
            get
            {
                return _message;
            }
            set
            {
                SetProperty(ref _message, value, "message");
            }
        }

        public virtual controller controller
        {
            get
            {
                return _controller;
            }
            set
            {
                SetProperty(ref _controller, value, "controller");
            }
        }

        public bool KeyEquals(controllerlog other)
        {
            return this.controllerlogid == other.controllerlogid;
        }

        public Expression<Func<controllerlog, bool>> GetKeyComparer()
        {
            return other => this.controllerlogid == other.controllerlogid;
        }

        /// <summary>
        /// Computed on every read and not stored, so it always reflects the current message; a null
        /// message makes Regex.Match throw ArgumentNullException.
        /// </summary>
        public string Source
        {
            get
            {
                var m = sourceRegex.Match(message);
                if (!m.Success)
                {
                    // A message without a leading bracketed part, such as plain text like boot ok,
                    // gives null.
                    return null;
                }

                return m.Groups[1].Value;
            }
        }

        public string Detail
        {
            get
            {
                // Example: [Net]  link down gives link down, while [Net] alone gives null because
                // nothing follows the bracket, even though Source still returns Net.
                var m = detailRegex.Match(message);
                if (!m.Success)
                {
                    return null;
                }

                // Group 1 holds everything after the bracket and its spaces up to the end of the
                // message.
                return m.Groups[1].Value;
            }
        }
    }
}
