/*
 * Mutable description of one HTTP call: URI, method, body and accept media types, optional form
 * entity, proxy, credentials and an Id/Key pair. RequestFactory fills it in and UserAgent consumes
 * it. Some setters return the value just assigned, while setEntity returns the request itself so
 * calls can be chained.
 */
using BlackList.src;
using System;
using System.Collections.Generic;

namespace BlackList.Impl.Http
{
    public class Request
    {
        private Uri uri;
        private HttpMethod method;
        /// <summary>
        /// Body media type defaults to JSON unless setMediaType is called.
        /// </summary>
        private MediaType mediaType = MediaType.JSON;
        private string XML;
        /// <summary>
        /// Never set by the constructors, so it holds the enum's first member,
        /// X_WWW_FORM_URLENCODED, until setAcceptMediaType is called.
        /// </summary>
        private MediaType acceptMediaType;
        /// <summary>
        /// A fresh Proxy has IsProxy false, so requests go direct unless RequestFactory copies in
        /// the caller's proxy.
        /// </summary>
        private Proxy proxy = new Proxy();
        private Dictionary<String, String> entity;
        private Credenciales _credenciales;
        /// <summary>
        /// ID and Key start empty; RequestFactory sets them only when both values from Parametros
        /// are non-blank.
        /// </summary>
        private string ID = "";
        private string Key = "";

        public enum MediaType
        {
            X_WWW_FORM_URLENCODED, JSON, TEXT_XML
        }

        public enum HttpMethod
        {
            GET, POST
        }

        /// <summary>
        /// Leaves entity null; use the other constructor or setEntity to attach form data.
        /// </summary>
        public Request(Uri uri, HttpMethod httpMethod)
        {
            this.uri = uri;
            this.method = httpMethod;
        }

        public Request(Uri uri, HttpMethod method, Dictionary<String, String> entity)
        {
            this.uri = uri;
            this.method = method;
            this.entity = entity;
        }

        public void setProxy(Proxy proxy)
        {
            this.proxy = proxy;
        }

        public Proxy getProxy()
        {
            return proxy;
        }

        public void setId(string id)
        {
            ID = id;
        }

        public string getId()
        {
            return ID;
        }

        public void setKey(string key)
        {
            Key = key;
        }

        public string getKey()
        {
            return Key;
        }

        public Credenciales getCredenciales()
        {
            return _credenciales;
        }

        public Credenciales setCredenciales(Credenciales credenciales)
        {
            return _credenciales = credenciales;
        }

        public Uri getURI()
        {
            return uri;
        }

        public void setUri(Uri uri)
        {
            this.uri = uri;
        }

        public HttpMethod getMethod()
        {
            return method;
        }

        public MediaType getAcceptMediaType()
        {
            return acceptMediaType;
        }

        public MediaType setAcceptMediaType(MediaType acceptMediaType)
        {
            return this.acceptMediaType = acceptMediaType;
        }

        public Dictionary<String, String> getEntity()
        {
            return entity;
        }

        public Request setEntity(Dictionary<String, String> entity)
        {
            this.entity = entity;
            return this;
        }

        public MediaType getMediaType()
        {
            return mediaType;
        }

        public MediaType setMediaType(MediaType mediaType)
        {
            return this.mediaType = mediaType;
        }
    }
}
