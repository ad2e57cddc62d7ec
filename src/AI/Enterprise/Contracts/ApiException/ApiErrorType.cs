namespace AI.Enterprise.Contracts.ApiException
{
    /// <summary>
    /// Only None has an explicit value. Every other member takes its number from its position, so
    /// inserting or reordering members shifts the codes of all later ones. Add new codes at the end
    /// to keep existing numbers stable.
    /// </summary>
    public enum ApiErrorType
    {
        /// <summary>
        /// Zero means no error, which is also what an unset field of this type reads as.
        /// </summary>
        None = 0,

        /// <summary>
        /// Неверный логин/пароль
        /// </summary>
        INCORRECT_USER_AND_PASSWORD,

        /// <summary>
        /// УИД пользователя пуст
        /// </summary>
        USER_ID_IS_EMPTY,

        /// <summary>
        /// Попытка добавления повторного участника в проект
        /// </summary>
        MEMBER_ALREADY_EXISTS,

        /// <summary>
        /// Попытка добавления повторного назначения роли проекта
        /// </summary>
        PROJECT_ROLE_PERMISSIONS_ALREADY_EXISTS,

        /// <summary>
        /// Некорректный Access-токен
        /// </summary>
        ACCESS_TOKEN_IS_INCORRECT,

        /// <summary>
        /// Токен с таким именем уже создан для этого пользователя
        /// </summary>
        ACCESS_TOKEN_WITH_SAME_NAME_ALREADY_EXISTS,

        /// <summary>
        /// Некорректный пароль
        /// </summary>
        PASSWORD_IS_INCORRECT,

        /// <summary>
        /// Некорректный пользователь
        /// </summary>
        USER_IS_INCORRECT,

        /// <summary>
        /// Не найден инициатор выполнения
        /// </summary>
        INITIATOR_NOT_FOUND,

        /// <summary>
        /// Попытка входа в учетную запись Root через viewer
        /// </summary>
        ROOT_LOGIN_VIA_VIEWER_IS_NOT_ALLOWED,

        /// <summary>
        /// Нет доступа к базе учетных записей или учетная запись повреждена
        /// </summary>
        CREDENTIAL_STORE_IS_UNVAILABLE_OR_TAINTED,

        /// <summary>
        /// Учетная запись заблокирована
        /// </summary>
        USER_BLOCKED,

        /// <summary>
        /// Ошибка получения найстроек для провайдеров внешней аутентификации
        /// </summary>
        EXT_AUTH_PROVIDERS_GET_ERROR,

        /// <summary>
        /// Нельзя иметь два провайдера внешней аутентификации с одинаковой схемой аутентификации
        /// </summary>
        EXT_AUTH_PROVIDERS_BY_SAME_SCHEME_LIMIT_ERROR,

        /// <summary>
        /// Нельзя отключить последний используемый провайдер внешней аутентификации
        /// </summary>
        EXT_AUTH_PROVIDERS_AT_LEAST_ONE_ENABLED_LIMIT_ERROR,

        /// <summary>
        /// Провайдер внешней аутентификации не найден
        /// </summary>
        EXT_AUTH_PROVIDER_GET_NOT_FOUND,

        /// <summary>
        /// Ошибка чтения настроек провайдера внешней аутентификации
        /// </summary>
        EXT_AUTH_PROVIDER_GET_ERROR,

        /// <summary>
        /// Ошибка сохранения настроек провайдера внешней аутентификации
        /// </summary>
        EXT_AUTH_PROVIDER_UPDATE_ERROR,

        /// <summary>
        /// Ошибка удаления настроек провайдера внешней аутентификации
        /// </summary>
        EXT_AUTH_PROVIDER_DELETE_ERROR,

        /// <summary>
        /// Некорректный провайдер внешней аутентификации
        /// </summary>
        EXT_AUTH_PROVIDER_IS_INCORRECT,

        /// <summary>
        /// Не задано имя провайдера внешней аутентификации
        /// </summary>
        EXT_AUTH_PROVIDER_NAME_IS_EMPTY,

        /// <summary>
        /// Слишком длинное имя провайдера внешней аутентификации
        /// </summary>
        EXT_AUTH_PROVIDER_NAME_LENGTH_LIMIT,

        /// <summary>
        /// Провайдер внешней аутентификации с таким именем уже создан
        /// </summary>
        EXT_AUTH_PROVIDER_WITH_SAME_NAME_ALREADY_EXISTS,

        /// <summary>
        /// Некорректные настройки внешней аутентификации
        /// </summary>
        EXT_AUTH_SETTINGS_IS_INCORRECT,

        /// <summary>
        /// Некорректный адрес сервера OpenID Connect/OAuth2 (параметры Authority и MetadataAddress)
        /// </summary>
        EXT_AUTH_SETTINGS_OPENID_AUTHORITY_IS_INCORRECT,

        /// <summary>
        /// Некорректный параметр OpenID Connect/OAuth2: Client ID
        /// </summary>
        EXT_AUTH_SETTINGS_OPENID_CLIENT_ID_IS_INCORRECT,

        /// <summary>
        /// Некорректный параметр OpenID Connect/OAuth2: Client Secret
        /// </summary>
        EXT_AUTH_SETTINGS_OPENID_CLIENT_SECRET_IS_INCORRECT,

        /// <summary>
        /// Некорректный параметр SAML 2.0: Issuer
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_ISSUER_IS_INCORRECT,

        /// <summary>
        /// Некорректный параметр SAML 2.0: Allowed Issuer
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_ALLOWED_ISSUER_IS_INCORRECT,

        /// <summary>
        /// Некорректный параметр SAML 2.0: SSO Login URL
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_ACS_URL_IS_INCORRECT,

        /// <summary>
        /// Некорректный параметр SAML 2.0: SLO Logout URL
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_LOGOUT_URL_IS_INCORRECT,

        /// <summary>
        /// Не задан параметр SAML 2.0: Validation Certificate
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_SIGN_VALIDATION_CERT_IS_EMPTY,

        /// <summary>
        /// Слишком большой параметр SAML 2.0: Validation Certificate
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_SIGN_VALIDATION_CERT_SIZE_LIMIT,

        /// <summary>
        /// Не задан параметр SAML 2.0: SAMLRequest Certificate
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_SIGNING_CERT_IS_EMPTY,

        /// <summary>
        /// Слишком большой параметр SAML 2.0: SAMLRequest Certificate
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_SIGNING_CERT_SIZE_LIMIT,

        /// <summary>
        /// Некорректный параметр SAML 2.0: Name ID Policy
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_NAMEID_POLICY_IS_INCORRECT,

        /// <summary>
        /// Некорректный параметр SAML 2.0: Signature Algorithm
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_SIGN_ALG_IS_INCORRECT,

        /// <summary>
        /// Не задан параметр SAML 2.0: Signature Algorithm
        /// </summary>
        EXT_AUTH_SETTINGS_SAML2_SIGN_ALG_IS_EMPTY,

        /// <summary>
        /// Некорректный параметр LDAP: Host
        /// </summary>
        EXT_AUTH_SETTINGS_LDAP_HOST_IS_INCORRECT,

        /// <summary>
        /// В параметре LDAP:Host не должна указываться схема
        /// </summary>
        EXT_AUTH_SETTINGS_LDAP_HOST_HAS_SCHEMA,

        /// <summary>
        /// Некорректный параметр LDAP: Port
        /// </summary>
        EXT_AUTH_SETTINGS_LDAP_PORT_IS_INCORRECT,

        /// <summary>
        /// Некорректный параметр LDAP: SSL Port
        /// </summary>
        EXT_AUTH_SETTINGS_LDAP_SSL_PORT_IS_INCORRECT,

        /// <summary>
        /// Некорректный параметр LDAP: Search Container
        /// </summary>
        EXT_AUTH_SETTINGS_LDAP_BASE_DN_IS_INCORRECT,

        /// <summary>
        /// Ошибка проверки внешнего подключения
        /// </summary>
        EXT_AUTH_SETTINGS_TEST_CONNECTION_FAILED,

        /// <summary>
        /// Не указаны все обязательные поля для сопоставления ролей
        /// </summary>
        EXT_AUTH_ROLE_MAPPINGS_EMPTY_FIELDS,

        /// <summary>
        /// Не определена ни одна глобальная роль для пользователя провайдера внешней аутентификации
        /// </summary>
        EXT_AUTH_ROLE_MAPPINGS_NO_GLOBAL_ROLES,

        /// <summary>
        /// Ошибка авторизации внешним провайдером
        /// </summary>
        EXT_AUTH_SIGNIN_ERROR,

        /// <summary>
        /// Ошибка идентификации внешним провайдером
        /// </summary>
        EXT_AUTH_SIGNIN_CALLBACK_ERROR,

        /// <summary>
        /// Не задано имя провайдера для авторизации
        /// </summary>
        EXT_AUTH_SIGNIN_PROVIDER_IS_EMPTY,

        /// <summary>
        /// Не задано имя или выбранный провайдер отключен
        /// </summary>
        EXT_AUTH_SIGNIN_PROVIDER_IS_EMPTY_OR_DISABLED,

        /// <summary>
        /// Некорректный тип области видимости для авторизации
        /// </summary>
        EXT_AUTH_SIGNIN_SCOPE_TYPE_IS_INCORRECT,

        /// <summary>
        /// Неавторизованный доступ
        /// </summary>
        EXT_AUTH_SIGNIN_PROVIDER_IS_NOT_AUTHENTICATED,

        /// <summary>
        /// Неудачное подключение к провайдеру по логину/паролю
        /// </summary>
        EXT_AUTH_SIGNIN_INVALID_CREDENTIALS,

        /// <summary>
        /// Пустой идентификатор сессии авторизации внешней системой
        /// </summary>
        EXT_AUTH_SIGNIN_INVALID_SESSION_ID,

        /// <summary>
        /// Неизвестная схема авторизации
        /// </summary>
        EXT_AUTH_SIGNIN_SCHEME_IS_INCORRECT,

        /// <summary>
        /// Ошибка в настройках
        /// </summary>
        EXT_AUTH_SIGNIN_OPENID_INVALID_CONFIGURATION,

        /// <summary>
        /// Время токена истекло
        /// </summary>
        EXT_AUTH_SIGNIN_OPENID_TOKEN_EXPIRED,

        /// <summary>
        /// Несоответствие типа ответа и режима возвращаемых параметров
        /// </summary>
        EXT_AUTH_SIGNIN_OPENID_INCONSISTENT_RESPONSE_MODE_AND_TYPE,

        /// <summary>
        /// Ошибка в настройках
        /// </summary>
        EXT_AUTH_SIGNIN_SAML2_SETTINGS_IS_EMPTY,

        /// <summary>
        /// Ошибка авторизации со стороны провайдера внешней аутентификации
        /// </summary>
        EXT_AUTH_SIGNIN_SAML2_RESPONSE_STATUS_ERROR,

        /// <summary>
        /// Некорректная подпись ответа
        /// </summary>
        EXT_AUTH_SIGNIN_SAML2_INVALID_SIGNATURE,

        /// <summary>
        /// Требуется безопасное подключение LDAP
        /// </summary>
        EXT_AUTH_SIGNIN_LDAP_SSL_REQUIRED,

        /// <summary>
        /// Настройки LDAP пустые или некорректные
        /// </summary>
        EXT_AUTH_SIGNIN_LDAP_SETTINGS_IS_EMPTY,

        /// <summary>
        /// Ошибка удаления текущей сессии
        /// </summary>
        EXT_AUTH_SIGN_OUT_ERROR,

        /// <summary>
        /// Не задано имя провайдера для выхода
        /// </summary>
        EXT_AUTH_SIGN_OUT_PROVIDER_IS_EMPTY,

        /// <summary>
        /// Не найден идентификатор сессии
        /// </summary>
        EXT_AUTH_SIGN_OUT_TOKEN_NOT_FOUND,

        /// <summary>
        /// Неизвестная схема
        /// </summary>
        EXT_AUTH_SIGN_OUT_SCHEME_IS_INCORRECT,

        /// <summary>
        /// Ошибка выхода через OpenID Connect
        /// </summary>
        EXT_AUTH_SIGN_OUT_OPENID_ERROR,

        /// <summary>
        /// Ошибка выхода через SAML 2.0
        /// </summary>
        EXT_AUTH_SIGN_OUT_SAML2_ERROR,

        /// <summary>
        /// Не задан URL выхода
        /// </summary>
        EXT_AUTH_SIGN_OUT_SAML2_EMPTY_LOGOUT_URL_ERROR,

        /// <summary>
        /// Проверка сессии пользователя прошла с ошибкой
        /// </summary>
        EXT_AUTH_SESSION_GET_ERROR,

        /// <summary>
        /// Не заданы claims сессии
        /// </summary>
        EXT_AUTH_SESSION_CLAIMS_NOT_DEFINED,

        /// <summary>
        /// Сессия пользователя не найдена
        /// </summary>
        EXT_AUTH_SESSION_NOT_FOUND,

        /// <summary>
        /// Сессия пользователя больше не активна
        /// </summary>
        EXT_AUTH_SESSION_EXPIRED,

        /// <summary>
        /// Провайдер для сессии пользователя не найден
        /// </summary>
        EXT_AUTH_SESSION_PROVIDER_NOT_FOUND,

        /// <summary>
        /// Пользователь сессии отличается от пользователя во внешней системе
        /// </summary>
        EXT_AUTH_SESSION_USER_NOT_EQUAL,

        /// <summary>
        /// Ошибка чтения файлов метаданных провайдера внешней аутентификации
        /// </summary>
        EXT_AUTH_METADATA_SAML2_ERROR,

        /// <summary>
        /// Ошибка создания, обновления пользователя
        /// </summary>
        EXT_AUTH_USER_PROVISION_ERROR,

        /// <summary>
        /// Определены не все claims для создания пользователя
        /// </summary>
        EXT_AUTH_USER_PROVISION_USER_IS_NOT_DEFINED,

        /// <summary>
        /// claim для UserPrincipalName не определен
        /// </summary>
        EXT_AUTH_USER_PROVISION_USER_LOGIN_FIELD_IS_NOT_MAPPED,

        /// <summary>
        /// claim для Name не определен
        /// </summary>
        EXT_AUTH_USER_PROVISION_NAME_FIELD_IS_NOT_MAPPED,
        
        /// <summary>
        /// Предыдущее обновление с данной версией уже завершено
        /// </summary>
        UPDATE_PACKAGE_VERSION_IS_ALREADY_UPLOADED,
        
        /// <summary>
        /// Предыдущее обновление начато, но не завершено
        /// </summary>
        UPDATE_PACKAGE_UPLOADED_IS_ALREADY_STARTED,

        /// <summary>
        /// Неизвестный продукт
        /// </summary>
        UPDATE_PACKAGE_UNKNOWN_PRODUCT,

        /// <summary>
        /// Неверный номер версии
        /// </summary>
        UPDATE_PACKAGE_VERSION_INVALID,
        
        /// <summary>
        /// Пакет с обновлением не был загружен
        /// </summary>
        UPDATE_PACKAGE_VERSION_IS_NOT_UPLOADED,
        
        /// <summary>
        /// Процесс обновления завершился с ошибкой таймаута
        /// </summary>
        UPDATE_SERVER_PROCESS_RUN_TIMEOUT,
        
        /// <summary>
        /// Неверные параметры запуска обновления
        /// </summary>
        UPDATE_SERVER_PARAMETERS_INVALID,
        
        /// <summary>
        /// Установщик завершился с ошибкой
        /// </summary>
        UPDATE_SERVER_INSTALLER_EXIT_WITH_ERROR,
        
        /// <summary>
        /// Неправильные файлы обновления
        /// </summary>
        UPDATE_SERVER_PACKAGE_IS_INCORRECT,
        
        /// <summary>
        /// Недостаточно места на диске
        /// </summary>
        UPDATE_SERVER_NOT_ENOUGH_SPACE,
        
        /// <summary>
        /// Файл сертификата не загружен
        /// </summary>
        CERTIFICATE_FILE_IS_EMPTY,
        
        /// <summary>
        /// Сертифкат уже установлен
        /// </summary>
        CERTIFICATE_IS_ALREADY_INSTALLED,
        
        /// <summary>
        /// Сертификат не валиден
        /// </summary>
        CERTIFICATE_IS_NOT_VALID,

        /// <summary>
        /// Неправильный URI
        /// </summary>
        URI_IS_NOT_VALID,

		/// <summary>
		/// Проекта с таким именем уже существует
		/// </summary>
		PROJECT_WITH_SAME_NAME_ALREADY_EXISTS,

		/// <summary>
		/// Неожиданный результат выполнения задачи сканирования.
		/// </summary>
		UNEXPECTED_SCAN_STAGE,

		/// <summary>
		/// Проект не найден.
		/// </summary>
		PROJECT_NOT_FOUND,

		/// <summary>
		/// В JSON отсутствует обязательное поле.
		/// </summary>
		INVALID_JSON_FIELDS,

		/// <summary>
		/// Некорректный профиль SAST
		/// </summary>
		INCORRECT_SAST_RULES,

		/// <summary>
		/// Неожиданный язык проверки
		/// </summary>
		UNEXPECTED_LANGUAGE,

		/// <summary>
		/// These members have no description. Their numbers still come from their position in the
		/// list.
		/// </summary>
		MAIL_PROFILES_NOT_EXISTS,
		MAIL_PROFILE_NOT_FOUND,


		#region Issue Tracker Errors
		/// <summary>
		/// Трекер с данным id не существует
		/// </summary>
		ISSUE_TRACKER_CONNECTION_NOT_FOUND,
		
		/// <summary>
		/// Конфигурация креденшлов для работы с трекером не задана
		/// </summary>
		ISSUE_TRACKER_CONNECTION_SETTINGS_NOT_SET,

		/// <summary>
		/// Id конфигурации трекера не задан
		/// </summary>
		ISSUE_TRACKER_SETTINGS_ID_NOT_SET,
		
		/// <summary>
		/// Креденшлы не указаны
		/// </summary>
		ISSUE_TRACKER_CREDENTIALS_NOT_SET,
		
		/// <summary>
		/// Ошибка в доменном имени
		/// </summary>
		ISSUE_TRACKER_HOST_IS_INCORRECT,

		/// <summary>
		/// Не предоставлено OAuth-токена или пароля 
		/// </summary>
		ISSUE_TRACKER_OAUTH_DATA_NOT_SET,

		/// <summary>
		/// Трекер нельзя обнаружить по указанному пути
		/// </summary>
		ISSUE_TRACKER_TRACKER_NOT_FOUND,

		/// <summary>
		/// Трекер с таким доменным именем не поддерживает OAuth аутентификацию
		/// </summary>
		ISSUE_TRACKER_TRACKER_NOT_FOUND_WITH_OAUTH,

		/// <summary>
		/// Невалидный URL тикета
		/// </summary>
		ISSUE_TRACKER_INVALID_TICKET_LINK,

		/// <summary>
		/// Не получается обновить state без обновления credentials у трекера 
		/// </summary>
		ISSUE_TRACKER_IMPOSSIBLE_SKIP_UPDATE_CREDENTIALS,

		/// <summary>
		/// Выбранная конфигурация полей не поддерживается
		/// </summary>
		ISSUE_TRACKER_UNSUPPORTED_FIELDS_COFIGURATION,

		/// <summary>
		/// Не удалось создать тикет в трекере
		/// </summary>
		ISSUE_TRACKER_TICKET_CREATION_FAILED,
		
		/// <summary>
		/// Не удалось получить список приоритетов у трекера
		/// </summary>
		ISSUE_TRACKER_PRIORITIES_GETTING_FAILED,
		
		/// <summary>
		/// Не удалось получить список ответственных лиц у трекера
		/// </summary>
		ISSUE_TRACKER_USERS_GETTING_FAILED,
		
		/// <summary>
		/// Не удалось получить список статусов у трекера
		/// </summary>
		ISSUE_TRACKER_STATUSES_GETTING_FAILED,
		
		/// <summary>
		/// Не удалось получить поля у трекера
		/// </summary>
		ISSUE_TRACKER_FIELDS_GETTING_FAILED,
		
		/// <summary>
		/// Не удалось получить опции выпадающих списков для поля у трекера
		/// </summary>
		ISSUE_TRACKER_OPTIONS_GETTING_FAILED,
		
		/// <summary>
		/// Не удалось получить список существующих тикетов у трекера
		/// </summary>
		ISSUE_TRACKER_EXISTING_TICKETS_GETTING_FAILED,
		
		/// <summary>
		/// Не удалось получить компоненты трекера
		/// </summary>
		ISSUE_TRACKER_COMPONENTS_GETTING_FAILED,

		/// <summary>
		/// Не удолось получить content трекера, потомучто стоит защита от роботов
		/// </summary>
		ISSUE_TRACKER_CAPTCHA_CHALLENGE,

		/// <summary>
		/// Трекер не дал доступ на сервер с детальным описанием причины
		/// </summary>
		ISSUE_TRACKER_AUTHENTICATION_DENIED_DETAILED,

		/// <summary>
		/// Трекер не дал доступ на сервер
		/// </summary>
		ISSUE_TRACKER_AUTHENTICATION_DENIED,

		/// <summary>
		/// Аутентификация не выполнена с данными настройками
		/// </summary>
		ISSUE_TRACKER_AUTHENTICATION_FAILED,

		/// <summary>
		/// OAuth Настройки Client ID и/или Client secret некорректны
		/// </summary>
		ISSUE_TRACKER_OAUTH_SETTINGS_INVALID,

		/// <summary>
		/// OAuth Аутентификация получила ошибку при запросе access token
		/// </summary>
		ISSUE_TRACKER_OAUTH_AUTHENTICATION_GETTING_ACCESS_TOKEN_FAILED,

		/// <summary>
		/// OAuth Аутентификация не вернула access token
		/// </summary>
		ISSUE_TRACKER_OAUTH_AUTHENTICATION_INVALID_ACCESS_TOKEN_RETURNED,

		/// <summary>
		/// OAuth Аутентификация получила ошибку при запросе request token
		/// </summary>
		ISSUE_TRACKER_OAUTH_AUTHENTICATION_GETTING_REQUEST_TOKEN_FAILED,

		/// <summary>
		/// OAuth Аутентификация не вернула request token
		/// </summary>
		ISSUE_TRACKER_OAUTH_AUTHENTICATION_INVALID_REQUEST_TOKEN_RETURNED,
		#endregion
		
		/// <summary>
		/// Нельзя использовать источник, т.к. уже есть сканирование
		/// </summary>
		FS_SOURCE_IS_BUSY,

		/// <summary>
		/// Директория не найдена
		/// </summary>
		DIRECTORY_NOT_FOUND,


		/// <summary>
		/// Ошибка связывания дефекта с трекером дефектов
		/// </summary>
		ISSUE_ATTACH_TICKET_LINK_FAILED,


		/// <summary>
		/// Ошибка политики - коментарии не передан
		/// </summary>
		COMMENT_POLICY_FAILED_COMMENT_IS_EMPTY,

		/// <summary>
		/// Количество проектов ограничено лицензией
		/// </summary>
		PROJECTS_COUNT_LIMITED_BY_LICENSE,

		/// <summary>
		/// Лицензия не валидна
		/// </summary>
		LICENSE_FILE_IS_INVALID,

		/// <summary>
		/// Ошибка отпечатка лицензии
		/// </summary>
		LICENSE_FINGERPRINT_ERROR,

        /// <summary>
        /// Язык не разрешен лицензией
        /// </summary>
        LANGUAGE_NOT_ALLOWED_BY_LICENCE,

        /// <summary>
        /// Неизвестная система управления версиями
        /// </summary>
        UNKNOWN_SOURCE_VERSION_CONTROL_SYSTEM,

        /// <summary>
        /// Ошибка при работе системы контроля версиями
        /// </summary>
        SOURCE_VERSION_CONTROL_SYSTEM_ERROR,

        /// <summary>
        /// Неверные настройки подключения к системе управления версиями
        /// </summary>
        INVALID_VERSION_CONTROL_SYSTEM_SETTINGS, 
		
        /// <summary>
        /// Агент сканирования не найден
        /// </summary>
        SCAN_AGENT_NOT_FOUND,
        
        /// <summary>
        /// Попытка выполнить постановку в очередь, когда уже есть сканирование в очереди
        /// </summary>
        SCAN_ALREADY_SCHEDULED,

		/// <summary>
		/// Нельзя выполнить действие с агентом в данный статус. Состояние агента изменилось. Пожалуйста, обновите страницу.
		/// </summary>
		INCORRECT_AGENT_STATUS,

		/// <summary>
		/// Агент уже был приостановлен. Состояние агента изменилось. Пожалуйста, обновите страницу.
		/// </summary>
		SCAN_AGENT_WAS_SUSPENDED,

		/// <summary>
		/// Агент выполняет сканирование. Состояние агента изменилось. Пожалуйста, обновите страницу.
		/// </summary>
		SCAN_AGENT_IS_SCANNING,

		/// <summary>
		/// Сканирование не найдено
		/// </summary>
		SCAN_NOT_FOUND,

        /// <summary>
        /// Активные агенты не найдены
        /// </summary>
	    ACTIVE_SCAN_AGENTS_NOT_FOUND,
        
        /// <summary>
        /// Агент уже активен
        /// </summary>
        SCAN_AGENT_IS_ACTIVE,

		/// <summary>
		/// Планировщик заблокирован
		/// </summary>
		SCHEDULING_IS_LOCKED,

		/// <summary>
		/// Сертификат сервера не найден
		/// </summary>
		SERVER_CERTIFICATE_NOT_FOUND,

        /// <summary>
        /// Отказано в доступе к файловой системе
        /// </summary>
		FILESYSTEM_ERROR_ACCESS_DENIED,

		/// <summary>
		/// Учетные данные не найдены в хранилище
		/// </summary>
		VAULT_CREDENTIALS_NOT_FOUND,

		/// <summary>
		/// Шаблон отчета не найден
		/// </summary>
		REPORT_TEMPLATE_NOT_FOUND,

		/// <summary>
		/// Не удалось создать файл отчета
		/// </summary>
		REPORT_GENERATE_FAILED,

		/// <summary>
		/// Шаблон отчета невалиден
		/// </summary>
		REPORT_TEMPLATE_INVALID,

		/// <summary>
		/// Формат шаблона отчета неизвестен
		/// </summary>
		REPORT_TEMPLATE_UNKNOWN_FORMAT,

		/// <summary>
		/// Переданы неверные параметры генерации отчета
		/// </summary>
		REPORT_INCORRECT_PARAMETERS,

		/// <summary>
		/// Пользовательский шаблон отчетов с таким именем уже существует
		/// </summary>
		REPORT_TEMPLATE_WITH_SAME_NAME_ALREADY_EXISTS,

		/// <summary>
		/// Шаблон имени файла отчета содержит неподдерживаемые макросы
		/// </summary>
		REPORT_TEMPLATE_FILE_NAME_INCORRECT_MACROS,

		/// <summary>
		/// Неверные настройки учетной записи репозитория
		/// </summary>
		INVALID_VERSION_CONTROL_SYSTEM_CONNECTION_SETTINGS,


		/// <summary>
		/// These members have no description either. Inserting anything above them renumbers them,
		/// and USER_ID_IS_INCORRECT after them as well.
		/// </summary>
		COULD_NOT_STORE_PROJECT,
		COULD_NOT_STORE_SCAN_SETTINGS,
		FILES_FOR_DOWNLOAD_NOT_FOUND,
		PROJECTS_FILES_NOT_FOUND,
		INVALID_UPLOAD_PATH,
		INVALID_PATH_PARAMETER,

		/// <summary>
		/// Sits after a blank line, but its number still follows directly from
		/// INVALID_PATH_PARAMETER.
		/// </summary>
		COULD_NOT_CHECKOUT_PROJECT,

		/// <summary>
		/// Неверный id пользователя
		/// </summary>
		USER_ID_IS_INCORRECT,

		/// <summary>
		/// A path that is empty, rooted or holds a command (the REST client's file-system client)
		/// </summary>
		Undefined_InvalidPath,

		/// <summary>
		/// The LDAP server asks for a secure connection (the security services' LDAP sign-in)
		/// </summary>
		SslRequired
	}
}
