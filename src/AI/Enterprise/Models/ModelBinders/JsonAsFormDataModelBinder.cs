/*
 * Binds an MVC parameter by reading one posted value under the binding's field name and
 * deserializing that string as JSON into the parameter's type with Newtonsoft.Json.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ModelBinders;

/// <summary>
/// Represents a model binder to parse FormData like JSON model.
/// </summary>
public class JsonAsFormDataModelBinder : IModelBinder
{
    /// <inheritdoc cref="IModelBinder.BindModelAsync"/>
    public Task BindModelAsync(ModelBindingContext bindingContext)
    {
        if (bindingContext == null)
        {
            throw new ArgumentNullException(nameof(bindingContext));
        }

        string fieldName = bindingContext.FieldName;
        var valueProviderResult = bindingContext.ValueProvider.GetValue(fieldName);

        // With no posted value, Result is left unset and ModelState is not touched.
        if (valueProviderResult == ValueProviderResult.None)
        {
            return Task.CompletedTask;
        }

        // Records the raw value in ModelState before parsing, so a failed bind still has the
        // posted text attached.
        bindingContext.ModelState.SetModelValue(fieldName, valueProviderResult);
        // When the field was posted several times, only the first value is used.
        string value = valueProviderResult.FirstValue;

        // An empty value is recorded but not parsed, leaving Result unset.
        if (string.IsNullOrEmpty(value))
        {
            return Task.CompletedTask;
        }

        try
        {
            object model = JsonConvert.DeserializeObject(value, bindingContext.ModelType);
            bindingContext.Result = ModelBindingResult.Success(model);
        }
        catch (JsonException)
        {
            // Malformed JSON marks the binding as failed instead of letting the exception leave
            // the binder.
            bindingContext.Result = ModelBindingResult.Failed();
        }

        return Task.CompletedTask;
    }
}
