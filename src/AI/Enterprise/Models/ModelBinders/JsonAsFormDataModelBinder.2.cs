/*
 * Binds a parameter in ASP.NET Core by reading one submitted value by field name and deserializing
 * its text as JSON into the parameter's type. It stores the raw value in ModelState and leaves the
 * result unset when the value is missing or empty. It marks binding as failed when Newtonsoft
 * cannot parse the text.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace AI.Enterprise.Models.ModelBinders;

/// <see href="https://www.c-sharpcorner.com/article/custom-model-binding-in-asp-net-core/" />
public class JsonAsFormDataModelBinder : IModelBinder
{
    public Task BindModelAsync(ModelBindingContext bindingContext)
    {
        if (bindingContext == null)
        {
            throw new ArgumentNullException(nameof(bindingContext));
        }

        string modelName = bindingContext.FieldName;

        // Try to fetch the value of the argument by name
        ValueProviderResult valueProviderResult = bindingContext.ValueProvider.GetValue(modelName);

        // No value under this name: Result stays unset, so MVC treats the model as not bound
        // rather than failed.
        if (valueProviderResult == ValueProviderResult.None)
        {
            return Task.CompletedTask;
        }

        // Recorded before parsing so that ModelState keeps the raw text even when deserialization
        // fails.
        bindingContext.ModelState.SetModelValue(modelName, valueProviderResult);

        // When the key appears more than once, only the first value is used.
        string value = valueProviderResult.FirstValue;

        // Check if the argument value is null or empty
        if (string.IsNullOrEmpty(value))
        {
            return Task.CompletedTask;
        }

        try
        {
            // The runtime ModelType picks the target type; the text "null" gives a null result
            // that is still marked Success.
            object result = JsonConvert.DeserializeObject(value, bindingContext.ModelType);

            bindingContext.Result = ModelBindingResult.Success(result);
        }
        catch (JsonException) // Model can't be deserialized
        {
            // Only JsonException and its subclasses are caught; any other exception propagates to
            // the caller.
            bindingContext.Result = ModelBindingResult.Failed();
        }

        return Task.CompletedTask;
    }
}
