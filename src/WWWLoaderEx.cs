/*
 * Wraps a Unity WWW request with retries, stall time-outs and a fallback between the original URL
 * and a backup IP, all driven by polling IsDone. Each poll checks the request: on success it marks
 * the loader done, and on an error or stall it calls StartLoad to retry or switch source. When no
 * source is left, it records an error. Progress is reported through IProgress as estimated bytes
 * of a declared total.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

	public class WWWLoaderEx : IProgress
	{
		public static float TimeNow 
		{
			get { return Time.unscaledTime; }
		}

		public static bool EnableInfo;
		public static bool EnableError = true;

		public static float TimeOut = 10.0f;
		public static int MaxRetry = 5;

		/// <summary>
		/// Instance settings are copied from the static defaults at construction, so changing the
		/// statics later affects only new loaders.
		/// </summary>
		public bool enable_info = EnableInfo;
		public bool enable_error = EnableError;

		public float time_out = TimeOut;
		public int max_retry = MaxRetry;



		private string _param_url;
		private string _param_ip;
		private WWWForm _param_form;
		private int _param_total_size;

		private bool _has_use_ip;
		private bool _has_use_url;
		private string _used_url;

		private int _retry = 0;
		private float _last_time = 0;
		private float _last_prog = 0;

		private string _cur_url;
		private WWW _www;

		private bool _is_done = false;
		private string _error;

		private float _time_start;
		private float _time_end;

        private ThreadPriority _priority = ThreadPriority.Normal;

		public string Url { get { return _cur_url; } }
		public WWW www { get { return _www; } }
		public string Text { get { return _www.text; } }
		public byte[] Bytes { get { return _www.bytes; } }

		public bool HasError { get { return _error != null; } }
		public string Error { get { return _error; } }
		public string DetailError
		{
			get
			{
				var sb = new StringBuilder();
				sb.AppendFormat("url:{0}\n", _param_url);
				sb.AppendFormat("ip:{0}\n", _param_ip);
				sb.AppendFormat("cur:{0}\n", _cur_url);
				sb.AppendFormat("err:{0}\n", _error);
				return sb.ToString();
			}
		}

		public ThreadPriority Priority
		{
			get { return _priority; }
			set
			{
				if (_priority != value) {
					_priority = value;
					if (_www != null) {
						_www.threadPriority = value;
					}
				}
			}
		}
		public override string ToString()
		{
			return string.Format("WWWLoaderEx, url:{0}, www:{1}", _cur_url, _www);
		}

		/// <summary>
		/// This download constructor feeds total_size to GetLoaded and tries the URL first. The
		/// form constructor has no size and tries the IP first when one is given.
		/// </summary>
		public WWWLoaderEx(string url , int total_size , string backup_ip) {
			
			Init(url, backup_ip, total_size, null , true);
		}

       public WWWLoaderEx(string url, string ip, WWWForm form) {
			Init(url, ip, 0, form , false);
		}
			

		void Init(string url, string ip, int total_size, WWWForm form , bool prefer_url)
		{
			// An https URL is always tried first, whatever the constructor asked for.
			if(url.StartsWith("https:"))
			{
				prefer_url = true;
			}


			//当未使用的时候，强制设为null，以免StartLoad不选择url加载
			if (string.IsNullOrEmpty(ip))
				ip = null;
			
			_param_url = url;
			_param_ip = ip;
			_param_total_size = total_size;
			_param_form = form;

			_has_use_ip = false;
			_has_use_url = false;


			_used_url = null;
			//the first time must success.
			StartLoad(true , prefer_url);
		}

		/// <summary>
		/// Each source gets max_retry attempts, after which _retry resets and the next source is
		/// picked. The order is the URL if preferred, then the IP if one was given, then the URL. A
		/// false result means every source is spent. With max_retry 5, an IP and no URL preference,
		/// attempts 1-5 go through the IP and 6-10 through the URL.
		/// </summary>
		bool StartLoad(bool is_first = false , bool prefer_url = false)
		{
			string host = null;

			if (is_first || _retry >= max_retry) {

				if (is_first && prefer_url) {
					_used_url = _param_url;
					_has_use_url = true;

					if (enable_info) {
						Log.LogInfo("WWWLoaderEx.StartLoad, use url. _param_url:{0}", _param_url);
					}
				} else if (!_has_use_ip && _param_ip != null) {

					_used_url = NetworkUtils.ReplaceHost2Ip(_param_url, _param_ip , out host);
					_has_use_ip = true;

					if (enable_info) {
						Log.LogInfo("WWWLoaderEx.StartLoad, use ip. _param_url:{0}, _param_ip:{1}, _used_url:{2}, host:{3}", _param_url, _param_ip, _used_url, host);
					}
				} else if (!_has_use_url) {
					_used_url = _param_url;
					_has_use_url = true;

					if (enable_info) {
						Log.LogInfo("WWWLoaderEx.StartLoad, use url. _param_url:{0}", _param_url);
					}
				} else {
					return false;
				}

				_retry = 0;
			} 

			_retry++;

			_last_time = TimeNow;
			_last_prog = 0;
			_time_start = TimeNow;

			_cur_url = _used_url;

			if (_retry > 1 && _cur_url.StartsWith("http")) {
                string joinConnector = _cur_url.Contains("?") ? "&" : "?";
				_cur_url = _cur_url + joinConnector + "_retry=" + _retry;

			}

			Dispose();
			// When the IP has just been substituted, the original host is sent as a "host" header.
			// A form alone is posted through the form constructor.
			if (host != null || _param_form != null) {
				if (host == null) {
					_www = new WWW(_cur_url, _param_form);
				} else {
					var h = new Dictionary<string, string>();
					h.Add("host", host);
					_www = new WWW(_cur_url, _param_form != null ? _param_form.data : null, h);
				}
			}else{
				_www = new WWW(_cur_url);
			}

			_www.threadPriority = _priority;


			if (enable_info) {
				Log.LogInfo("start WWW, url:{0}", _cur_url);
			}

			return true;
		}

		/// <summary>
		/// Marks the loader done, so IsDone turns true with HasError set.
		/// </summary>
		public void SetError(string err)
		{
			_is_done = true;
			_error = err;
			if (enable_error) {
				Log.LogError("SetError:" + _error);
			}
		}

		void CheckIsDone()
		{
			if (_is_done)
				return;

			if (_www == null) {

				SetError("www is null");
				return;

			}

			if (_www.isDone) {

				if (!string.IsNullOrEmpty(_www.error)) {
					

					var err = _www.error;

					if (enable_error) {
                        Log.LogError("Load Error, cur_url:{0}, error:{1}", _cur_url, err);
					}

					// These errors end the current source. The retry count is pushed to max so
					// that StartLoad moves to the next source at once.
					bool refuse =
						err.StartsWith("404") || err.StartsWith("403")
						|| err.StartsWith("Couldn't open file")
						|| err.Contains("Host not found")
                        || false;

					if (refuse) {
						//refuse retry.
						_retry = max_retry;
					}

					if (StartLoad()) {
						return;
					}

					SetError(err);
				}
				else
				{
					
					_is_done = true;
					_time_end = TimeNow;

                    if (enable_info)
                    {
                        Log.LogInfo("loaded WWW, time:{0}, cur_url:{1}", _time_end - _time_start, _cur_url);
                    }

				}

				return;
			}

			// The time-out counts from the last progress increase, not from the start, and uses
			// unscaled time. A download stalled for time_out seconds (10 by default) is retried or
			// failed.
			if (_www.progress > _last_prog) {
				_last_prog = _www.progress;
				_last_time = TimeNow;
			} else {
				float pass = TimeNow - _last_time;
				if (pass >= time_out) {
					if (StartLoad()) {
						return;
					}

					var text = string.Format(@"time out, start:{0}, last:{1}, now:{2}, pass:{3}", _time_start, _last_time, TimeNow, pass);

                    // The stored error is a short text chosen by BuilderConfig.lang_id.
                    string simp_info = BuilderConfig.lang_id == "cn1"?"超时":"time out ";
                    SetError(simp_info);
                }
			}
		}

        /// <summary>
        /// Retries and time-outs are checked only when this property is read, so callers must keep
        /// polling it.
        /// </summary>
        public bool IsDone
        {
            get { 
				if (!_is_done) {
					CheckIsDone();
				}
				return _is_done;
			}
        }
            
		/// <summary>
		/// Estimates bytes as WWW progress times the declared total: 0.4 of 5000 gives 2000. Once
		/// done it reports the full total, even after an error. The form constructor's total of 0
		/// always gives 0.
		/// </summary>
		public float GetLoaded()
		{

			if (_is_done) {
				return _param_total_size;
			}
			else
			if(_www != null){
				return Mathf.Clamp01(_www.progress) * _param_total_size;
			}else{
				return 0;
			}
		}

        public float GetTotal()
        {
            return _param_total_size;
        }
			
		/// <summary>
		/// The exception handler decides whether Dispose errors propagate. _www is cleared either
		/// way.
		/// </summary>
		public void Dispose()
		{
			if (_www != null) {
				try
				{
					_www.Dispose();
				}
				catch (Exception ex) 
				{
					if (!MyExpception.HandleException (ex)) {
						throw;
					}
				}
				finally 
				{
					_www = null;
				}

			}
		}

        /// <summary>
        /// Ticks are 100 ns, so dividing by 10000, 1000 and 10 gives ten-second units, and the
        /// modulo 2^31 keeps the value within int. The result changes every ten seconds.
        /// </summary>
        public static int GetRandowVersion()
        {
            return (int)(DateTime.Now.Ticks / 10000 / 1000 / 10 % 2147483648L);
        }

        public static string GetVersionedUrl(string basepath,string rel_pathname,string version)
        {
            if (basepath.StartsWith("http")) {
                return basepath + rel_pathname + "." + version + ".VERSION";
			}
			else{
				return basepath + rel_pathname;
			}
        }

        public static string GetVersionedUrl(string url)
        {
			if (url.StartsWith("http")) {
				url = url + "?" + GetRandowVersion();
			}

			return url;
        }

		/// <summary>
		/// Response details, including the text, are read only once the request is done.
		/// </summary>
		public string GetWWWDumpInfo()
		{
			var sb = new StringBuilder ();
			sb.AppendFormat ("par_url:{0}\n", _param_url);
			if (!string.IsNullOrEmpty (_param_ip)) {
				sb.AppendFormat ("par_ip:{0}\n", _param_ip);
			}
			if (!string.IsNullOrEmpty (_error)) {
				sb.AppendFormat ("error:{0}\n", _error);
			}
			var www = _www;
			if (www != null) {

				if (www.isDone) {
					sb.AppendFormat ("url2:{0}\n", www.url);
					var www_error = www.error;
					if (!String.IsNullOrEmpty (www_error)) {
						sb.AppendFormat ("error:{0}\n", www_error);
					}
					sb.AppendFormat ("prog:{0}, size:{1}, text:{2}\n" , www.progress , www.size , www.text);
					var heads = www.responseHeaders;
					if (heads != null) {
						foreach (var kv in heads) {
							sb.AppendFormat ("{0}:{1}\n", kv.Key, kv.Value);
						}
					}
				} else {
					sb.AppendFormat ("www has not done\n");
				}
			} else {
				sb.AppendFormat ("www is null\n");
			}
			return sb.ToString ();
		}
	}
