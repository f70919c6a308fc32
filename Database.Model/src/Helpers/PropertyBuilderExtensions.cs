using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Newtonsoft.Json;

namespace Database.Model.Helpers
{
    /// <summary>
    /// Model configuration helpers for ConfigDbContext.
    /// </summary>
    public static class PropertyBuilderExtensions
    {
        /// <summary>
        /// Stores the property as JSON text in one column and reads it back into a new object.
        /// The values are compared by their JSON, so items changed inside a list are saved too.
        /// </summary>
        public static PropertyBuilder<T> HasJsonConversion<T>(this PropertyBuilder<T> propertyBuilder)
        {
            propertyBuilder.HasConversion(new ValueConverter<T, string>(
                value => JsonConvert.SerializeObject(value),
                json => JsonConvert.DeserializeObject<T>(json)));

            propertyBuilder.Metadata.SetValueComparer(new ValueComparer<T>(
                (left, right) => JsonConvert.SerializeObject(left) == JsonConvert.SerializeObject(right),
                value => JsonConvert.SerializeObject(value).GetHashCode(),
                value => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value))));

            return propertyBuilder;
        }
    }
}
