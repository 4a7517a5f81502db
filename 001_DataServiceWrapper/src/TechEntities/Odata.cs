/*
 * Envelopes for Newtonsoft.Json: the "odata.metadata" key fills Metadata, and Value receives the
 * list of stock or warehouse rows.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DataServiceWrapper.TechEntities
{
    public class OData
    {
        [JsonProperty(PropertyName = "odata.metadata")]
        public String Metadata { get; set; }

        public List<tabGiacenze> Value { get; set; }
    }

    public class ODataMagazzini
    {
        [JsonProperty(PropertyName = "odata.metadata")]
        public String Metadata { get; set; }

        public List<tabMagazzini> Value { get; set; }
    }
}
